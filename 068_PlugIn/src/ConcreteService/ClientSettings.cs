using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ClientSettings
	{
		internal static readonly ClientSettings uriHandle;
	}
}
