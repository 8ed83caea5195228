namespace GALVENO.PrestressUI
{
	internal sealed class IconEditor
	{
		internal static readonly IconEditor nameHandle;
	}
}
