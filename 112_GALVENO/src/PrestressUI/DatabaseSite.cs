namespace GALVENO.PrestressUI
{
	internal sealed class DatabaseSite
	{
		internal static readonly DatabaseSite nameHandle;
	}
}
