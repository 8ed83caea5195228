namespace GALVENO.PrestressUI
{
	internal sealed class ConditionScope
	{
		internal static readonly ConditionScope nameHandle;
	}
}
