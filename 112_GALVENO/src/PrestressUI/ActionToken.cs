namespace GALVENO.PrestressUI
{
	internal sealed class ActionToken
	{
		internal static readonly ActionToken nameHandle;
	}
}
