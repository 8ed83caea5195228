using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class OutlineProvider
	{
		protected internal static readonly OutlineProvider uriHandle;
	}
}
