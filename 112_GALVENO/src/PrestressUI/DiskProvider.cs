namespace GALVENO.PrestressUI
{
	internal sealed class DiskProvider
	{
		protected internal static readonly DiskProvider nameHandle;
	}
}
