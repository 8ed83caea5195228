using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class MemoryManager
	{
		protected internal static readonly MemoryManager uriHandle;
	}
}
