namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class ContextStream
		{
			protected internal static readonly ContextStream parentKeywords;
		}
	}
}
