namespace GALVENO.PrestressUI
{
	internal sealed class ConnectionLayout
	{
		internal static readonly ConnectionLayout nameHandle;
	}
}
