namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class ActivatorHelper
		{
			protected internal static readonly ActivatorHelper parentKeywords;
		}
	}
}
