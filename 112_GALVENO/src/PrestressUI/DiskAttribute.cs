namespace GALVENO.PrestressUI
{
	internal sealed class DiskAttribute
	{
		protected internal static readonly DiskAttribute nameHandle;
	}
}
