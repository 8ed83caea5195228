namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class DatabaseSettings
		{
			protected internal static readonly DatabaseSettings parentKeywords;
		}
	}
}
