namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Static field of this type with no assignment, so null.
	/// </summary>
	internal sealed class ActivityProvider
	{
		internal static readonly ActivityProvider logCollection;
	}
}
