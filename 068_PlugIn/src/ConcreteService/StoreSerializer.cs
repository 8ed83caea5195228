using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class StoreSerializer
	{
		protected internal static readonly StoreSerializer uriHandle;
	}
}
