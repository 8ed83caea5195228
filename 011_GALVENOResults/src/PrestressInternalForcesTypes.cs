namespace GALVENO.Results
{
	/// <summary>
	/// How the internal forces of prestressed members are shown.
	/// </summary>
	public class PrestressInternalForcesTypes
	{
		/// <summary>
		/// True where the prestress forces are shown apart from the others.
		/// </summary>
		public bool ExPrestress { get; set; }

		public PrestressTypeOfInternalForces PrestressTypeOfInternalForces { get; set; }
	}
}
