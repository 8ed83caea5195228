namespace GALVENO.PrestressUI
{
	internal sealed class MemoryCollection
	{
		protected internal static readonly MemoryCollection nameHandle;
	}
}
