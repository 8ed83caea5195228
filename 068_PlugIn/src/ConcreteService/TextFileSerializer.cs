using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class TextFileSerializer
	{
		internal static readonly TextFileSerializer uriHandle;
	}
}
