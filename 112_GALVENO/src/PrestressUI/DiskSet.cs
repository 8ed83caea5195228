namespace GALVENO.PrestressUI
{
	internal sealed class DiskSet
	{
		internal static readonly DiskSet nameHandle;
	}
}
