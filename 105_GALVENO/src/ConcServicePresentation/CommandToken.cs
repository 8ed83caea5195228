namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Self-typed static field, never set, so always null here.
	/// </summary>
	internal sealed class CommandToken
	{
		protected internal static readonly CommandToken logCollection;
	}
}
