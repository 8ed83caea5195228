namespace GALVENO.PrestressUI
{
	internal sealed class DriveLayout
	{
		internal static readonly DriveLayout nameHandle;
	}
}
