namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Only member: an unassigned static field of this type.
	/// </summary>
	internal sealed class AspectScope
	{
		internal static readonly AspectScope logCollection;
	}
}
