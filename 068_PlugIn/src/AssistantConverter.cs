namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class AssistantConverter
		{
			internal static readonly AssistantConverter parentKeywords;
		}
	}
}
