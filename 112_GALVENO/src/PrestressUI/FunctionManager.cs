namespace GALVENO.PrestressUI
{
	internal sealed class FunctionManager
	{
		internal static readonly FunctionManager nameHandle;
	}
}
