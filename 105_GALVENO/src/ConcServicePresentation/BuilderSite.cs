namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Its static field of its own type stays at null.
	/// </summary>
	internal sealed class BuilderSite
	{
		internal static readonly BuilderSite logCollection;
	}
}
