using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class OutlineInvoker
	{
		protected internal static readonly OutlineInvoker uriHandle;
	}
}
