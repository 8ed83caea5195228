namespace GALVENO.Results
{
	/// <summary>
	/// The axes internal forces are given and drawn in, or the side of the member they are drawn on.
	/// </summary>
	public enum InternalForceDirection
	{
		Local,
		Local_x_yz,
		LocalAxes,
		LocalCoordSys,
		LOCAL,
		LCS,
		Axis,
		DesignAxis,
		Principal,
		Global_z,
		Normal_Nx,
		F3L,
		Force,
		Action,
		Both,
		ZPlus,
		Pos,
		Undefined,
		Uknown
	}
}
