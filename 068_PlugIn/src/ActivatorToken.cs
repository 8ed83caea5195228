namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class ActivatorToken
		{
			internal static readonly ActivatorToken parentKeywords;
		}
	}
}
