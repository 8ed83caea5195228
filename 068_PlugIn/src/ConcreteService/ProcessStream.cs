using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ProcessStream
	{
		internal static readonly ProcessStream uriHandle;
	}
}
