namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Static field of this class type, which is never set.
	/// </summary>
	internal sealed class BookmarkStack
	{
		internal static readonly BookmarkStack logCollection;
	}
}
