using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class TextFileSettings
	{
		internal static readonly TextFileSettings uriHandle;
	}
}
