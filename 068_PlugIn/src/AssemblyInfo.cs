using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Permissions;

namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class AssemblyInfo
		{
			protected internal static readonly AssemblyInfo parentKeywords;
		}
	}
}
