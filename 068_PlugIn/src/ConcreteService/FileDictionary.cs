using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class FileDictionary
	{
		internal static readonly FileDictionary uriHandle;
	}
}
