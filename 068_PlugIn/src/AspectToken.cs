namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class AspectToken
		{
			internal static readonly AspectToken parentKeywords;
		}
	}
}
