namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Static field of its own type, never assigned here, stays null.
	/// </summary>
	internal sealed class ActionHelper
	{
		protected internal static readonly ActionHelper logCollection;
	}
}
