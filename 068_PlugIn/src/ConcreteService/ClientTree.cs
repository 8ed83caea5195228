using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ClientTree
	{
		protected internal static readonly ClientTree uriHandle;
	}
}
