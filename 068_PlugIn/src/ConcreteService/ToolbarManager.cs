using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ToolbarManager
	{
		internal static readonly ToolbarManager uriHandle;
	}
}
