namespace GALVENO.PrestressUI
{
	internal sealed class GroupSite
	{
		internal static readonly GroupSite nameHandle;
	}
}
