namespace GALVENO.PrestressUI
{
	internal sealed class ImageScope
	{
		protected internal static readonly ImageScope nameHandle;
	}
}
