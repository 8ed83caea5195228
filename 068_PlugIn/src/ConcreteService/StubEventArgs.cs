using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class StubEventArgs
	{
		internal static readonly StubEventArgs uriHandle;
	}
}
