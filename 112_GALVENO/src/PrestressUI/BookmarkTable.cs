namespace GALVENO.PrestressUI
{
	internal sealed class BookmarkTable
	{
		internal static readonly BookmarkTable nameHandle;
	}
}
