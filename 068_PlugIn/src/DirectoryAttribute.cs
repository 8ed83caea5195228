namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class DirectoryAttribute
		{
			protected internal static readonly DirectoryAttribute parentKeywords;
		}
	}
}
