using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class MenuItemCollection
	{
		internal static readonly MenuItemCollection uriHandle;
	}
}
