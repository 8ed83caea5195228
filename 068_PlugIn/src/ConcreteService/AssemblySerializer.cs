using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class AssemblySerializer
	{
		protected internal static readonly AssemblySerializer uriHandle;
	}
}
