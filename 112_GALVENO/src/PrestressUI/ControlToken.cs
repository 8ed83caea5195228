namespace GALVENO.PrestressUI
{
	internal sealed class ControlToken
	{
		internal static readonly ControlToken nameHandle;
	}
}
