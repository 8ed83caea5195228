using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class DiskSet
	{
		protected internal static readonly DiskSet uriHandle;
	}
}
