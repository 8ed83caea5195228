namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class ConfigSite
		{
			internal static readonly ConfigSite parentKeywords;
		}
	}
}
