using System.Security.Permissions;

namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class AssistantEventArgs
		{
			internal static readonly AssistantEventArgs parentKeywords;
		}
	}
}
