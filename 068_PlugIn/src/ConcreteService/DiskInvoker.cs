using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class DiskInvoker
	{
		protected internal static readonly DiskInvoker uriHandle;
	}
}
