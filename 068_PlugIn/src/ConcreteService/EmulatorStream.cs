using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class EmulatorStream
	{
		protected internal static readonly EmulatorStream uriHandle;
	}
}
