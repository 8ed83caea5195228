namespace GALVENO.Results
{
	/// <summary>
	/// How the results services give internal forces: the axes, the model they are worked out in and
	/// the prestress forces.
	/// </summary>
	public class InternalForcesSettings
	{
		public InternalForcesSettings()
		{
			this.PrestressInternalForcesTypes = new PrestressInternalForcesTypes();
		}

		public InternalForceDirection InternalForceDirection { get; set; }

		public InternalForcesSolverDimensional InternalForcesSolverDimensional { get; set; }

		public PrestressInternalForcesTypes PrestressInternalForcesTypes { get; set; }
	}
}
