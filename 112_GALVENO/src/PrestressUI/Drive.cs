namespace GALVENO.PrestressUI
{
	internal sealed class Drive
	{
		protected internal static readonly Drive nameHandle;
	}
}
