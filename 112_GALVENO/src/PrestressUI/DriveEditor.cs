namespace GALVENO.PrestressUI
{
	internal sealed class DriveEditor
	{
		protected internal static readonly DriveEditor nameHandle;
	}
}
