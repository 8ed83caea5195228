namespace GALVENO.PrestressUI
{
	internal sealed class AspectManager
	{
		protected internal static readonly AspectManager nameHandle;
	}
}
