namespace GALVENO.PrestressUI
{
	internal sealed class DatabaseSet
	{
		internal static readonly DatabaseSet nameHandle;
	}
}
