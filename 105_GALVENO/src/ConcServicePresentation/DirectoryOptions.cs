namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Only member: a null static field of this type.
	/// </summary>
	internal sealed class DirectoryOptions
	{
		protected internal static readonly DirectoryOptions logCollection;
	}
}
