namespace GALVENO.PrestressUI
{
	internal sealed class CommandProvider
	{
		protected internal static readonly CommandProvider nameHandle;
	}
}
