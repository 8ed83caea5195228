namespace GALVENO.PrestressUI
{
	internal sealed class DeviceEditor
	{
		internal static readonly DeviceEditor nameHandle;
	}
}
