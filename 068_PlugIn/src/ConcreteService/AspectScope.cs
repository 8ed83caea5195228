using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class AspectScope
	{
		internal static readonly AspectScope uriHandle;
	}
}
