namespace GALVENO.PrestressUI
{
	internal sealed class ControlInvoker
	{
		protected internal static readonly ControlInvoker nameHandle;
	}
}
