namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class BitmapType
		{
			protected internal static readonly BitmapType parentKeywords;
		}
	}
}
