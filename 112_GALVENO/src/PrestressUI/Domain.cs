namespace GALVENO.PrestressUI
{
	internal sealed class Domain
	{
		internal static readonly Domain nameHandle;
	}
}
