namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class ActivityTable
		{
			protected internal static readonly ActivityTable parentKeywords;
		}
	}
}
