namespace GALVENO.PrestressUI
{
	internal sealed class ConnectionToken
	{
		protected internal static readonly ConnectionToken nameHandle;
	}
}
