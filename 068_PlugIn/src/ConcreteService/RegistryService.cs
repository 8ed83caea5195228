using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class RegistryService
	{
		internal static readonly RegistryService uriHandle;
	}
}
