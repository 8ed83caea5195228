namespace GALVENO.PrestressUI
{
	internal sealed class BookmarkType
	{
		internal static readonly BookmarkType nameHandle;
	}
}
