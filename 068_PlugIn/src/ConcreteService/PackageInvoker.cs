using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class PackageInvoker
	{
		protected internal static readonly PackageInvoker uriHandle;
	}
}
