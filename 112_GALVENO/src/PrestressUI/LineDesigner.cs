namespace GALVENO.PrestressUI
{
	internal sealed class LineDesigner
	{
		protected internal static readonly LineDesigner nameHandle;
	}
}
