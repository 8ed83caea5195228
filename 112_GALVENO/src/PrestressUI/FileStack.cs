namespace GALVENO.PrestressUI
{
	internal sealed class FileStack
	{
		protected internal static readonly FileStack nameHandle;
	}
}
