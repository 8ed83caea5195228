namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class AssemblyStack
		{
			internal static readonly AssemblyStack parentKeywords;
		}
	}
}
