using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class DatabaseSite
	{
		protected internal static readonly DatabaseSite uriHandle;
	}
}
