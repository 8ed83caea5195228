using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class AssemblyTree
	{
		protected internal static readonly AssemblyTree uriHandle;
	}
}
