namespace GALVENO.Analysis
{
	/// <summary>
	/// The kind of a load acting on a checked section: permanent load, prestressing (its load,
	/// factor and restraint), imperfection and second-order effect, and the loads at the beginning
	/// and the end of a member.
	/// </summary>
	public enum LoadType
	{
		PermanentLoad,
		PrestressLoad,
		PrestressFactor,
		PrestressRestraint,
		Imperfection,
		SecondOrderEffect,
		Begin,
		End,
		/// <summary>The forces of a section extreme: in general, for the reinforcement (and its additional part), for the stresses (in general, of concrete, of steel) and for shear.</summary>
		InternalForce,
		Reinforcement,
		ReinforcementAdditional,
		Stress,
		ConcrStress,
		SteelStress,
		Shear,
	}
}
