using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ConnectionTable
	{
		protected internal static readonly ConnectionTable uriHandle;
	}
}
