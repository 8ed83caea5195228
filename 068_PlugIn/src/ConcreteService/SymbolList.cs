using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class SymbolList
	{
		internal static readonly SymbolList uriHandle;
	}
}
