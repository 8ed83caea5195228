using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class NodeStack
	{
		internal static readonly NodeStack uriHandle;
	}
}
