using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class DialogDictionary
	{
		internal static readonly DialogDictionary uriHandle;
	}
}
