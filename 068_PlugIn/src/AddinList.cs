namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class AddinList
		{
			internal static readonly AddinList parentKeywords;
		}
	}
}
