namespace GALVENO.PrestressUI
{
	internal sealed class FormTree
	{
		protected internal static readonly FormTree nameHandle;
	}
}
