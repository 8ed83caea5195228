namespace GALVENO.PrestressUI
{
	internal sealed class ControlResolver
	{
		internal static readonly ControlResolver nameHandle;
	}
}
