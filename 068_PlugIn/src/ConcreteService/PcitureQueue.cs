using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class PcitureQueue
	{
		protected internal static readonly PcitureQueue uriHandle;
	}
}
