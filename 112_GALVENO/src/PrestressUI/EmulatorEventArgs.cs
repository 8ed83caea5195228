namespace GALVENO.PrestressUI
{
	internal sealed class EmulatorEventArgs
	{
		internal static readonly EmulatorEventArgs nameHandle;
	}
}
