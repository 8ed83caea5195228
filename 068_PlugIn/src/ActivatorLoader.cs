namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class ActivatorLoader
		{
			internal static readonly ActivatorLoader parentKeywords;
		}
	}
}
