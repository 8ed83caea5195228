namespace GALVENO.PrestressUI
{
	internal sealed class ControlSettings
	{
		internal static readonly ControlSettings nameHandle;
	}
}
