namespace GALVENO.PrestressUI
{
	internal sealed class LineOptions
	{
		internal static readonly LineOptions nameHandle;
	}
}
