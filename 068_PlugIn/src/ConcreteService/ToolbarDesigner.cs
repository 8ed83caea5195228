using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ToolbarDesigner
	{
		internal static readonly ToolbarDesigner uriHandle;
	}
}
