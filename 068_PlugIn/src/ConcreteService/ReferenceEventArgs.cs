using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ReferenceEventArgs
	{
		protected internal static readonly ReferenceEventArgs uriHandle;
	}
}
