namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class DialogStack
		{
			protected internal static readonly DialogStack parentKeywords;
		}
	}
}
