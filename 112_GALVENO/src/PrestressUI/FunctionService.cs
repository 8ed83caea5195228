namespace GALVENO.PrestressUI
{
	internal sealed class FunctionService
	{
		protected internal static readonly FunctionService nameHandle;
	}
}
