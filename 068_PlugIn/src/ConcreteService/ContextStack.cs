using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ContextStack
	{
		protected internal static readonly ContextStack uriHandle;
	}
}
