using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class CommandSet
	{
		protected internal static readonly CommandSet uriHandle;
	}
}
