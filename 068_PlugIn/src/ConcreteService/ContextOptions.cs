using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ContextOptions
	{
		internal static readonly ContextOptions uriHandle;
	}
}
