namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Self-typed static field, never given a value here.
	/// </summary>
	internal sealed class DeviceToken
	{
		protected internal static readonly DeviceToken logCollection;
	}
}
