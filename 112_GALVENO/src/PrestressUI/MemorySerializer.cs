namespace GALVENO.PrestressUI
{
	internal sealed class MemorySerializer
	{
		protected internal static readonly MemorySerializer nameHandle;
	}
}
