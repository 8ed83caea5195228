using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class DiskEditor
	{
		internal static readonly DiskEditor uriHandle;
	}
}
