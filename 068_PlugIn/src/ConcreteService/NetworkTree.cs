using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class NetworkTree
	{
		internal static readonly NetworkTree uriHandle;
	}
}
