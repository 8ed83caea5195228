using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class BookmarkResolver
	{
		protected internal static readonly BookmarkResolver uriHandle;
	}
}
