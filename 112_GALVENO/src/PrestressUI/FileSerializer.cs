namespace GALVENO.PrestressUI
{
	internal sealed class FileSerializer
	{
		protected internal static readonly FileSerializer nameHandle;
	}
}
