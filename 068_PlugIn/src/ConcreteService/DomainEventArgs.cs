using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class DomainEventArgs
	{
		protected internal static readonly DomainEventArgs uriHandle;
	}
}
