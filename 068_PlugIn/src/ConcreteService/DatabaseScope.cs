using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class DatabaseScope
	{
		internal static readonly DatabaseScope uriHandle;
	}
}
