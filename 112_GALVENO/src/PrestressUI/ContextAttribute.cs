namespace GALVENO.PrestressUI
{
	internal sealed class ContextAttribute
	{
		protected internal static readonly ContextAttribute nameHandle;
	}
}
