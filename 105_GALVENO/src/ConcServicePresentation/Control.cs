namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Static field typed as this class, which is never assigned.
	/// </summary>
	internal sealed class Control
	{
		protected internal static readonly Control logCollection;
	}
}
