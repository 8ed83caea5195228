using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class Bookmark
	{
		internal static readonly Bookmark uriHandle;
	}
}
