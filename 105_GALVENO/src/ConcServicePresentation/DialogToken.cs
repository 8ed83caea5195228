namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Static field typed as this class, never set in this file.
	/// </summary>
	internal sealed class DialogToken
	{
		internal static readonly DialogToken logCollection;
	}
}
