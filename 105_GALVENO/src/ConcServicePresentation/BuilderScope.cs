namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Self-typed static field, left null in the shown code.
	/// </summary>
	internal sealed class BuilderScope
	{
		protected internal static readonly BuilderScope logCollection;
	}
}
