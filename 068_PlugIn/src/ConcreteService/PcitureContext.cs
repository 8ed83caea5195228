using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class PcitureContext
	{
		protected internal static readonly PcitureContext uriHandle;
	}
}
