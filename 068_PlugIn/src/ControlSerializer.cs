using System.ComponentModel.Design;
using System.Security.Permissions;

namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class ControlSerializer
		{
			protected internal static readonly ControlSerializer parentKeywords;
		}
	}
}
