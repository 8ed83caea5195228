using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ServerTable
	{
		protected internal static readonly ServerTable uriHandle;
	}
}
