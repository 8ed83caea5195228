using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ToolbarProvider
	{
		internal static readonly ToolbarProvider uriHandle;
	}
}
