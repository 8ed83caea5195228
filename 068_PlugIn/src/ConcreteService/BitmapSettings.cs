using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class BitmapSettings
	{
		internal static readonly BitmapSettings uriHandle;
	}
}
