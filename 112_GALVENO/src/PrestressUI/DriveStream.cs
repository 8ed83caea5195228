namespace GALVENO.PrestressUI
{
	internal sealed class DriveStream
	{
		protected internal static readonly DriveStream nameHandle;
	}
}
