using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class NetworkContext
	{
		protected internal static readonly NetworkContext uriHandle;
	}
}
