using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class NodeContext
	{
		protected internal static readonly NodeContext uriHandle;
	}
}
