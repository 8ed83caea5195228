namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Static field of its own type, null in this code.
	/// </summary>
	internal sealed class DeviceHelper
	{
		internal static readonly DeviceHelper logCollection;
	}
}
