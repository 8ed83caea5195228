using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class DialogDesigner
	{
		internal static readonly DialogDesigner uriHandle;
	}
}
