namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class ControlScope
		{
			internal static readonly ControlScope parentKeywords;
		}
	}
}
