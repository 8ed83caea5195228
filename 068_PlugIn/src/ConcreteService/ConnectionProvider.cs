using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ConnectionProvider
	{
		internal static readonly ConnectionProvider uriHandle;
	}
}
