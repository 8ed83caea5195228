namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Single static field of this class type, which stays null.
	/// </summary>
	internal sealed class ActivitySite
	{
		internal static readonly ActivitySite logCollection;
	}
}
