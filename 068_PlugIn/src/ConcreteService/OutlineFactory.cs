using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class OutlineFactory
	{
		internal static readonly OutlineFactory uriHandle;
	}
}
