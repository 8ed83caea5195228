using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class MenuItemDesigner
	{
		protected internal static readonly MenuItemDesigner uriHandle;
	}
}
