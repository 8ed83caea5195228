namespace GALVENO.PrestressUI
{
	internal sealed class FormOptions
	{
		internal static readonly FormOptions nameHandle;
	}
}
