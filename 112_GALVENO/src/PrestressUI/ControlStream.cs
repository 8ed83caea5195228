namespace GALVENO.PrestressUI
{
	internal sealed class ControlStream
	{
		protected internal static readonly ControlStream nameHandle;
	}
}
