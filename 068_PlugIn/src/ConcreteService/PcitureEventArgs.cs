using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class PcitureEventArgs
	{
		protected internal static readonly PcitureEventArgs uriHandle;
	}
}
