namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class AddinSerializer
		{
			internal static readonly AddinSerializer parentKeywords;
		}
	}
}
