namespace GALVENO.PrestressUI
{
	internal sealed class FileScope
	{
		protected internal static readonly FileScope nameHandle;
	}
}
