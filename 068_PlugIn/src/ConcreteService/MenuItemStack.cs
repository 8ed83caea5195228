namespace PlugIn.ConcreteService
{
	internal sealed class MenuItemStack
	{
		internal static readonly MenuItemStack uriHandle;
	}
}
