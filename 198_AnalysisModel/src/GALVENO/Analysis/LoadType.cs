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
		/// <summary>The names 105's reduced loads read the permanent and prestressing loads under.</summary>
		LoadPermanent = PermanentLoad,
		LoadStressing = PrestressLoad,
		/// <summary>The other loads and the creep and shrinkage loads of a staged section, and the load of a standard section's member.</summary>
		LoadOther,
		LoadCreepShrinkage,
		LoadMember,
		/// <summary>The loads that a moment redistribution and a basic reduction of the forces give.</summary>
		ResultMomentRedistribution,
		ResultBasicReduction,
	}
}
