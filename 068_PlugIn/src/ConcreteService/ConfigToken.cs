using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ConfigToken
	{
		protected internal static readonly ConfigToken uriHandle;
	}
}
