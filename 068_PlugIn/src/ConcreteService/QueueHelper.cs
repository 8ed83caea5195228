using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class QueueHelper
	{
		protected internal static readonly QueueHelper uriHandle;
	}
}
