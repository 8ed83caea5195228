using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class PcitureScope
	{
		protected internal static readonly PcitureScope uriHandle;
	}
}
