namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Static field of this class type, left at null.
	/// </summary>
	internal sealed class ComponentSerializer
	{
		internal static readonly ComponentSerializer logCollection;
	}
}
