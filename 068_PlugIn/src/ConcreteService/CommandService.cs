using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class CommandService
	{
		protected internal static readonly CommandService uriHandle;
	}
}
