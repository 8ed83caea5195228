namespace GALVENO.PrestressUI
{
	internal sealed class GroupLayout
	{
		internal static readonly GroupLayout nameHandle;
	}
}
