namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Static field of this class type, left at null.
	/// </summary>
	internal sealed class DiskCollection
	{
		internal static readonly DiskCollection logCollection;
	}
}
