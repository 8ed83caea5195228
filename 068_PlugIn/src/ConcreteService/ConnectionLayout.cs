using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ConnectionLayout
	{
		protected internal static readonly ConnectionLayout uriHandle;
	}
}
