using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ClientResolver
	{
		protected internal static readonly ClientResolver uriHandle;
	}
}
