using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ResourceSite
	{
		protected internal static readonly ResourceSite uriHandle;
	}
}
