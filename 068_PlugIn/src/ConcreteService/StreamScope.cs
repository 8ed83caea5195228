using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class StreamScope
	{
		internal static readonly StreamScope uriHandle;
	}
}
