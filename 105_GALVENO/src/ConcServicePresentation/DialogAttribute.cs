namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Static field of this type, left unassigned and null.
	/// </summary>
	internal sealed class DialogAttribute
	{
		internal static readonly DialogAttribute logCollection;
	}
}
