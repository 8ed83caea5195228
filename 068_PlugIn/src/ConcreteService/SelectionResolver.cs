using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class SelectionResolver
	{
		internal static readonly SelectionResolver uriHandle;
	}
}
