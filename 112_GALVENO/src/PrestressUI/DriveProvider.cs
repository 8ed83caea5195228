namespace GALVENO.PrestressUI
{
	internal sealed class DriveProvider
	{
		internal static readonly DriveProvider nameHandle;
	}
}
