namespace GALVENO.PrestressUI
{
	internal sealed class EmulatorSet
	{
		internal static readonly EmulatorSet nameHandle;
	}
}
