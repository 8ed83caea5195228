using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class BookmarkProvider
	{
		internal static readonly BookmarkProvider uriHandle;
	}
}
