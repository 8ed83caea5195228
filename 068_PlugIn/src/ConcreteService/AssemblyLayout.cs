using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class AssemblyLayout
	{
		internal static readonly AssemblyLayout uriHandle;
	}
}
