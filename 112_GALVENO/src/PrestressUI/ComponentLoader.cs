namespace GALVENO.PrestressUI
{
	internal sealed class ComponentLoader
	{
		internal static readonly ComponentLoader nameHandle;
	}
}
