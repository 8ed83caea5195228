using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class BuilderInvoker
	{
		internal static readonly BuilderInvoker uriHandle;
	}
}
