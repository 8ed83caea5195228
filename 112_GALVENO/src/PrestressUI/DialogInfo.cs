namespace GALVENO.PrestressUI
{
	internal sealed class DialogInfo
	{
		internal static readonly DialogInfo nameHandle;
	}
}
