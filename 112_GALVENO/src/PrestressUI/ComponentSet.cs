namespace GALVENO.PrestressUI
{
	internal sealed class ComponentSet
	{
		protected internal static readonly ComponentSet nameHandle;
	}
}
