namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Static field of its own type, never set here.
	/// </summary>
	internal sealed class ContextSettings
	{
		internal static readonly ContextSettings logCollection;
	}
}
