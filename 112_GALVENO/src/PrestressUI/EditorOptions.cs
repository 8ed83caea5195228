namespace GALVENO.PrestressUI
{
	internal sealed class EditorOptions
	{
		protected internal static readonly EditorOptions nameHandle;
	}
}
