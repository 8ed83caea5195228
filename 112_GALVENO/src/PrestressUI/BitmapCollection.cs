namespace GALVENO.PrestressUI
{
	internal sealed class BitmapCollection
	{
		internal static readonly BitmapCollection nameHandle;
	}
}
