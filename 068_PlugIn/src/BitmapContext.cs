namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class BitmapContext
		{
			protected internal static readonly BitmapContext parentKeywords;
		}
	}
}
