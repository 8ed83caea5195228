namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class ContextQueue
		{
			protected internal static readonly ContextQueue parentKeywords;
		}
	}
}
