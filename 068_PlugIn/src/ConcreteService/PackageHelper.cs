using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class PackageHelper
	{
		internal static readonly PackageHelper uriHandle;
	}
}
