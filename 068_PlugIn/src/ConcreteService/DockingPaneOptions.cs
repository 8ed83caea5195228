using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class DockingPaneOptions
	{
		internal static readonly DockingPaneOptions uriHandle;
	}
}
