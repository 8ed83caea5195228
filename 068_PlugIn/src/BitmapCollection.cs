namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class BitmapCollection
		{
			protected internal static readonly BitmapCollection parentKeywords;
		}
	}
}
