namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Self-typed static field with no assignment, so always null.
	/// </summary>
	internal sealed class DirectoryInvoker
	{
		protected internal static readonly DirectoryInvoker logCollection;
	}
}
