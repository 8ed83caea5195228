namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class ActionStack
		{
			protected internal static readonly ActionStack parentKeywords;
		}
	}
}
