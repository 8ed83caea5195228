using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class PackageContext
	{
		protected internal static readonly PackageContext uriHandle;
	}
}
