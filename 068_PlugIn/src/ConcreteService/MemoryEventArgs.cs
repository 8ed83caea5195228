using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class MemoryEventArgs
	{
		protected internal static readonly MemoryEventArgs uriHandle;
	}
}
