namespace GALVENO.PrestressUI
{
	internal sealed class BitmapFactory
	{
		protected internal static readonly BitmapFactory nameHandle;
	}
}
