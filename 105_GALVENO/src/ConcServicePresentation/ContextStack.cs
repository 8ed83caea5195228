namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Holds one self-typed static field that stays null.
	/// </summary>
	internal sealed class ContextStack
	{
		protected internal static readonly ContextStack logCollection;
	}
}
