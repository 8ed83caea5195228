namespace GALVENO.PrestressUI
{
	internal sealed class ConditionAttribute
	{
		internal static readonly ConditionAttribute nameHandle;
	}
}
