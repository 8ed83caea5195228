using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ContextManager
	{
		internal static readonly ContextManager uriHandle;
	}
}
