using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ActivatorStream
	{
		protected internal static readonly ActivatorStream uriHandle;
	}
}
