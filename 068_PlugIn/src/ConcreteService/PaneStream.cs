using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class PaneStream
	{
		protected internal static readonly PaneStream uriHandle;
	}
}
