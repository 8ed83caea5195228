namespace GALVENO.PrestressUI
{
	internal sealed class EmulatorScope
	{
		internal static readonly EmulatorScope nameHandle;
	}
}
