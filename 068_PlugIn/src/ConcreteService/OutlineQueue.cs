using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class OutlineQueue
	{
		internal static readonly OutlineQueue uriHandle;
	}
}
