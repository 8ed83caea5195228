using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class MemoryOptions
	{
		protected internal static readonly MemoryOptions uriHandle;
	}
}
