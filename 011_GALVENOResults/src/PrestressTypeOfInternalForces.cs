namespace GALVENO.Results
{
	/// <summary>
	/// Which internal forces of a prestressed member are shown.
	/// </summary>
	public enum PrestressTypeOfInternalForces
	{
		InternalForcesWithoutPrestress,
		PrestressInternalForces,
		PrimaryInternalForce,
		LCCPrestresInternalForce,
		PrestressEquivalentLoad
	}
}
