using System.ComponentModel.Design;
using System.Security;
using System.Security.Permissions;
using System.Resources;

namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class BuilderEditor
		{
			protected internal static readonly BuilderEditor parentKeywords;
		}
	}
}
