namespace GALVENO.PrestressUI
{
	internal sealed class CommandList
	{
		internal static readonly CommandList nameHandle;
	}
}
