namespace GALVENO.Results
{
	/// <summary>
	/// The axes deformations are given and drawn in.
	/// </summary>
	public enum DeformationDirection
	{
		Local,
		Global_x,
		PGCS,
		U3L,
		DeformationDirectionArrow
	}
}
