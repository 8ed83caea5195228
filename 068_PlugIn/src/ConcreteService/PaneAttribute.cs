using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class PaneAttribute
	{
		protected internal static readonly PaneAttribute uriHandle;
	}
}
