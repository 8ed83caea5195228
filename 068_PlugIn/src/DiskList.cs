namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class DiskList
		{
			internal static readonly DiskList parentKeywords;
		}
	}
}
