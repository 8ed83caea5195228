namespace GALVENO.PrestressUI
{
	internal sealed class DriveSet
	{
		protected internal static readonly DriveSet nameHandle;
	}
}
