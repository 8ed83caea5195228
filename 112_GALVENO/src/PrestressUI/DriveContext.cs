namespace GALVENO.PrestressUI
{
	internal sealed class DriveContext
	{
		internal static readonly DriveContext nameHandle;
	}
}
