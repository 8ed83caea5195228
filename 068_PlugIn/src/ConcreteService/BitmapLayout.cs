using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class BitmapLayout
	{
		protected internal static readonly BitmapLayout uriHandle;
	}
}
