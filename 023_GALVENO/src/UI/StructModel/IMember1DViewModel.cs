namespace GALVENO.UI.StructModel
{
	/// <summary>
	/// The view of a beam in the steel check's list of members: the beam chosen for the check,
	/// with its section and result.
	/// </summary>
	public interface IMember1DViewModel
	{
		ISelectedBeamCheck BeamCheck { get; set; }
	}
}
