namespace GALVENO.PrestressUI
{
	internal sealed class DeviceToken
	{
		protected internal static readonly DeviceToken nameHandle;
	}
}
