using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class StubContext
	{
		protected internal static readonly StubContext uriHandle;
	}
}
