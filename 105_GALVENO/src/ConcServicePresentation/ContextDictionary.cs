namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Holds a static field of this type, which remains null.
	/// </summary>
	internal sealed class ContextDictionary
	{
		protected internal static readonly ContextDictionary logCollection;
	}
}
