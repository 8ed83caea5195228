using System.ComponentModel.Design;

namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class AssistantInvoker
		{
			internal static readonly AssistantInvoker parentKeywords;

			/// <summary>A holder of DomainOptions' start: sets the licence type (LType) of the new configuration; the constructor's values are all defaults, whichever of its fields of this type it stands for.</summary>
			internal static void SearchDevice(DomainOptions options, int value)
			{
				options.LType = value;
			}
		}
	}
}
