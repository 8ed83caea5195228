namespace GALVENO.Results
{
	/// <summary>
	/// The internal force of a 1D member that a results view draws or a table lists: the six
	/// components, the torsion and bending moments taken whole, the concrete section's normal,
	/// shear and torsion forces, the tendon forces, and the equilibrated forces with My negated.
	/// The views and galleries store it by name.
	/// </summary>
	public enum InternalForces1D
	{
		N,
		Vy,
		Vz,
		Mx,
		My,
		Mz,
		T,
		M,
		Nn,
		Qx,
		Qy,
		Tn,
		Ntc,
		Ntd,
		EquilibratedInternalForces_MyNeg,
	}
}
