using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class CommandConverter
	{
		internal static readonly CommandConverter uriHandle;
	}
}
