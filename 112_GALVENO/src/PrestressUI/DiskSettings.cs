namespace GALVENO.PrestressUI
{
	internal sealed class DiskSettings
	{
		protected internal static readonly DiskSettings nameHandle;
	}
}
