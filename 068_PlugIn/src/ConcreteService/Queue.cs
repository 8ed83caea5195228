using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class Queue
	{
		internal static readonly Queue uriHandle;
	}
}
