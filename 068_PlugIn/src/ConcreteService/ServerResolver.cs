using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ServerResolver
	{
		protected internal static readonly ServerResolver uriHandle;
	}
}
