using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class PageStream
	{
		protected internal static readonly PageStream uriHandle;
	}
}
