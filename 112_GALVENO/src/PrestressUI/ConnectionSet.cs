namespace GALVENO.PrestressUI
{
	internal sealed class ConnectionSet
	{
		internal static readonly ConnectionSet nameHandle;
	}
}
