namespace GALVENO.PrestressUI
{
	internal sealed class ComponentSerializer
	{
		protected internal static readonly ComponentSerializer nameHandle;
	}
}
