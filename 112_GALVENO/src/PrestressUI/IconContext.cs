namespace GALVENO.PrestressUI
{
	internal sealed class IconContext
	{
		protected internal static readonly IconContext nameHandle;
	}
}
