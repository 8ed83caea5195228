namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class AddinOptions
		{
			internal static readonly AddinOptions parentKeywords;
		}
	}
}
