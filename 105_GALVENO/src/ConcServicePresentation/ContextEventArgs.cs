namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Self-typed static field, left unassigned and therefore null.
	/// </summary>
	internal sealed class ContextEventArgs
	{
		internal static readonly ContextEventArgs logCollection;
	}
}
