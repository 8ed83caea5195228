using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class AspectSerializer
	{
		protected internal static readonly AspectSerializer uriHandle;
	}
}
