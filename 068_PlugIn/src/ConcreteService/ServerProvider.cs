using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ServerProvider
	{
		internal static readonly ServerProvider uriHandle;
	}
}
