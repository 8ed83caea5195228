using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class OutlineCollection
	{
		internal static readonly OutlineCollection uriHandle;
	}
}
