using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class BitmapAttribute
	{
		internal static readonly BitmapAttribute uriHandle;
	}
}
