namespace PlugIn.ConcreteService
{
	internal sealed class PageScope
	{
		internal static readonly PageScope uriHandle;
	}
}
