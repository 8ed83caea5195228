namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// One unassigned static field of its own type.
	/// </summary>
	internal sealed class DiskList
	{
		internal static readonly DiskList logCollection;
	}
}
