namespace GALVENO.UI.StructModel
{
	/// <summary>
	/// The view of a slab member in the steel check's list of members: the member chosen for the
	/// check, with its results.
	/// </summary>
	public interface IMember2DViewModel
	{
		ISelectedBeamCheck BeamCheck { get; set; }
	}
}
