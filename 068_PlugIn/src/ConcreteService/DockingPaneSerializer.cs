using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class DockingPaneSerializer
	{
		protected internal static readonly DockingPaneSerializer uriHandle;
	}
}
