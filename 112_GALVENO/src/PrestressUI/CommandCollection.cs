namespace GALVENO.PrestressUI
{
	internal sealed class CommandCollection
	{
		protected internal static readonly CommandCollection nameHandle;
	}
}
