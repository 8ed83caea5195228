using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ProcessFactory
	{
		internal static readonly ProcessFactory uriHandle;
	}
}
