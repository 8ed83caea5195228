namespace GALVENO.PrestressUI
{
	internal sealed class ComponentHelper
	{
		protected internal static readonly ComponentHelper nameHandle;
	}
}
