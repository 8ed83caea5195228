namespace GALVENO.PrestressUI
{
	internal sealed class ActionCollection
	{
		internal static readonly ActionCollection nameHandle;
	}
}
