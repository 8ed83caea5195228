namespace GALVENO.PrestressUI
{
	internal sealed class AspectProvider
	{
		protected internal static readonly AspectProvider nameHandle;
	}
}
