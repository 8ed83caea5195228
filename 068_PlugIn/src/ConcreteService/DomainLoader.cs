using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class DomainLoader
	{
		internal static readonly DomainLoader uriHandle;
	}
}
