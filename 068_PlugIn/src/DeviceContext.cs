namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class DeviceContext
		{
			internal static readonly DeviceContext parentKeywords;
		}
	}
}
