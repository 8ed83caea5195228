using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class SymbolInvoker
	{
		protected internal static readonly SymbolInvoker uriHandle;
	}
}
