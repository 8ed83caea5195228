using System.ComponentModel.Design;

namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class AssistantInvoker
		{
			internal static readonly AssistantInvoker parentKeywords;
		}
	}
}
