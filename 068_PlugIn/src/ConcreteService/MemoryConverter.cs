using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class MemoryConverter
	{
		internal static readonly MemoryConverter uriHandle;
	}
}
