using System.ComponentModel.Design;
using System.Security.Permissions;

namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class ControlInvoker
		{
			internal static readonly ControlInvoker parentKeywords;
		}
	}
}
