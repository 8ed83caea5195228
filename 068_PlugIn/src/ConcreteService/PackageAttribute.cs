using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class PackageAttribute
	{
		protected internal static readonly PackageAttribute uriHandle;
	}
}
