namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Its static field of its own type is never assigned here.
	/// </summary>
	internal sealed class ActivitySerializer
	{
		internal static readonly ActivitySerializer logCollection;
	}
}
