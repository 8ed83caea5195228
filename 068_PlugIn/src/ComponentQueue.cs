namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class ComponentQueue
		{
			protected internal static readonly ComponentQueue parentKeywords;
		}
	}
}
