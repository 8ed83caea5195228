using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class AddinToken
	{
		protected internal static readonly AddinToken uriHandle;
	}
}
