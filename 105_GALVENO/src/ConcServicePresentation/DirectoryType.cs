namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Static field of its own type, which is never assigned.
	/// </summary>
	internal sealed class DirectoryType
	{
		protected internal static readonly DirectoryType logCollection;
	}
}
