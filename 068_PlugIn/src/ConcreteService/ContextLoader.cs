using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ContextLoader
	{
		internal static readonly ContextLoader uriHandle;
	}
}
