namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Static field typed as this class, left at its default, null.
	/// </summary>
	internal sealed class AddinService
	{
		internal static readonly AddinService logCollection;
	}
}
