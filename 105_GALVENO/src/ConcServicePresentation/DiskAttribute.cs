namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Holds a self-typed static field that remains null here.
	/// </summary>
	internal sealed class DiskAttribute
	{
		internal static readonly DiskAttribute logCollection;
	}
}
