namespace GALVENO.Results
{
	/// <summary>
	/// Which forces results show: of the first order, the critical ones, forces or stresses, or all.
	/// </summary>
	public enum TypeForces
	{
		First,
		Critical,
		Force,
		Stress,
		All
	}
}
