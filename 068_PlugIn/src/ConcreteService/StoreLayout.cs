using System.Security.Cryptography;
using System.Security.Policy;

namespace PlugIn.ConcreteService
{
	internal sealed class StoreLayout
	{
		internal static readonly StoreLayout uriHandle;
	}
}
