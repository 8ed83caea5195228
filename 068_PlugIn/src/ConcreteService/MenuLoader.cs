using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class MenuLoader
	{
		internal static readonly MenuLoader uriHandle;
	}
}
