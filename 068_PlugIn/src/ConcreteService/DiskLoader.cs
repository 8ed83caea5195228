using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class DiskLoader
	{
		protected internal static readonly DiskLoader uriHandle;
	}
}
