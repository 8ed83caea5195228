namespace GALVENO.PrestressUI
{
	internal sealed class DialogDictionary
	{
		protected internal static readonly DialogDictionary nameHandle;
	}
}
