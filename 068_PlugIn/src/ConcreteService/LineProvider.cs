using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class LineProvider
	{
		internal static readonly LineProvider uriHandle;
	}
}
