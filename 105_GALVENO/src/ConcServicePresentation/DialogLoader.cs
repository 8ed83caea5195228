namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Holds one static field of its type, which stays null.
	/// </summary>
	internal sealed class DialogLoader
	{
		internal static readonly DialogLoader logCollection;
	}
}
