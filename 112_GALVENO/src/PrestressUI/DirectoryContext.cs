namespace GALVENO.PrestressUI
{
	internal sealed class DirectoryContext
	{
		internal static readonly DirectoryContext nameHandle;
	}
}
