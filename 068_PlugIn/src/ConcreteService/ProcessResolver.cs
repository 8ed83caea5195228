using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ProcessResolver
	{
		internal static readonly ProcessResolver uriHandle;
	}
}
