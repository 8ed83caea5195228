using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class StubTree
	{
		protected internal static readonly StubTree uriHandle;
	}
}
