namespace GALVENO.PrestressUI
{
	internal sealed class ClientScope
	{
		internal static readonly ClientScope nameHandle;
	}
}
