namespace GALVENO.PrestressUI
{
	internal sealed class ConnectionCollection
	{
		internal static readonly ConnectionCollection nameHandle;
	}
}
