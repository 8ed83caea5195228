namespace GALVENO.PrestressUI
{
	internal sealed class AddinDesigner
	{
		internal static readonly AddinDesigner nameHandle;
	}
}
