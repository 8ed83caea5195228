namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Holds one self-typed static field with no assignment.
	/// </summary>
	internal sealed class ClientStream
	{
		protected internal static readonly ClientStream logCollection;
	}
}
