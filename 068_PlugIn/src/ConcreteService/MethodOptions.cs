using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class MethodOptions
	{
		internal static readonly MethodOptions uriHandle;
	}
}
