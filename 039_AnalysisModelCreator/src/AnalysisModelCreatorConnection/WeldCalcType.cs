namespace AnalysisModelCreatorConnection
{
	/// <summary>
	/// How the solver evaluates the stress of a weld: by the orientation of the weld to the force, as a fillet
	/// weld, or by the hybrid rule. A code bridge hands it to the solver as a number.
	/// </summary>
	public enum WeldCalcType
	{
		Orientacena,
		Ugloviya,
		Hybrid,
	}
}
