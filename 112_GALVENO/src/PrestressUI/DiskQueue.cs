namespace GALVENO.PrestressUI
{
	internal sealed class DiskQueue
	{
		protected internal static readonly DiskQueue nameHandle;
	}
}
