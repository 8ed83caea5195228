namespace GALVENO.PrestressUI
{
	internal sealed class ConditionLayout
	{
		protected internal static readonly ConditionLayout nameHandle;
	}
}
