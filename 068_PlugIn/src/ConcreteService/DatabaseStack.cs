using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class DatabaseStack
	{
		internal static readonly DatabaseStack uriHandle;
	}
}
