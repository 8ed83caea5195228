namespace GALVENO.Results
{
	/// <summary>
	/// In which model internal forces are worked out: of 1D members, in 2D or 3D.
	/// </summary>
	public enum InternalForcesSolverDimensional
	{
		D1,
		Dimensional1D,
		InternalForces1D,
		Force1D,
		Beam3D,
		D3,
		TwoD,
		Local,
		SolverInHeight
	}
}
