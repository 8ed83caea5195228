using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class DomainSite
	{
		internal static readonly DomainSite uriHandle;
	}
}
