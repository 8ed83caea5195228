using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class MenuItemList
	{
		internal static readonly MenuItemList uriHandle;
	}
}
