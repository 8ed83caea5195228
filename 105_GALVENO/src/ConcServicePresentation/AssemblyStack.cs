namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Holds a static self-typed field that remains null.
	/// </summary>
	internal sealed class AssemblyStack
	{
		protected internal static readonly AssemblyStack logCollection;
	}
}
