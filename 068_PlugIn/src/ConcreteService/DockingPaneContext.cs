using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class DockingPaneContext
	{
		protected internal static readonly DockingPaneContext uriHandle;
	}
}
