namespace GALVENO.PrestressUI
{
	internal sealed class ActivatorInfo
	{
		internal static readonly ActivatorInfo nameHandle;
	}
}
