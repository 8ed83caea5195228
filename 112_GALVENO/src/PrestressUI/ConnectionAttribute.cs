namespace GALVENO.PrestressUI
{
	internal sealed class ConnectionAttribute
	{
		internal static readonly ConnectionAttribute nameHandle;
	}
}
