namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Holds one static field of its own type, always null here.
	/// </summary>
	internal sealed class AddinResolver
	{
		internal static readonly AddinResolver logCollection;
	}
}
