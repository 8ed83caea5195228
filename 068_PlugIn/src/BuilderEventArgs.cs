using System.Security.Permissions;

namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class BuilderEventArgs
		{
			protected internal static readonly BuilderEventArgs parentKeywords;
		}
	}
}
