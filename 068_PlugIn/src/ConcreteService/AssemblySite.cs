using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class AssemblySite
	{
		protected internal static readonly AssemblySite uriHandle;
	}
}
