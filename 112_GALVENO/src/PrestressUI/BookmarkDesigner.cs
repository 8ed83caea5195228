namespace GALVENO.PrestressUI
{
	internal sealed class BookmarkDesigner
	{
		protected internal static readonly BookmarkDesigner nameHandle;
	}
}
