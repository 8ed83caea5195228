namespace GALVENO.PrestressUI
{
	internal sealed class DriveSite
	{
		internal static readonly DriveSite nameHandle;
	}
}
