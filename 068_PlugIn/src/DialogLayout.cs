namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class DialogLayout
		{
			protected internal static readonly DialogLayout parentKeywords;
		}
	}
}
