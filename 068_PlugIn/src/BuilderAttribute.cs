using System.Resources;
using System.Security.Permissions;

namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class BuilderAttribute
		{
			protected internal static readonly BuilderAttribute parentKeywords;
		}
	}
}
