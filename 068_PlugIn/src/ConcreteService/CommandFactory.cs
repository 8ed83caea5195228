using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class CommandFactory
	{
		protected internal static readonly CommandFactory uriHandle;
	}
}
