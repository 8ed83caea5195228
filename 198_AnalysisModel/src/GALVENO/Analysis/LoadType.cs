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
		/// <summary>The result kinds of a section's loads that 105's InputLoadConverter labels: the total, the
		/// variable (leading Qk1, the others' sum, accidental Ad, seismic Aed) and permanent (Gkj, their sum) loads,
		/// the prestressing's primary and secondary effects, its initial states (of the tendon, the concrete and
		/// the non-prestressed reinforcement) and its begin and end, imperfections, second-order effects, and the
		/// moment redistribution and reduction.</summary>
		Total,
		Qk1,
		SumQkj,
		Ad,
		Aed,
		SumGkj,
		PrimaryLoads,
		SecondaryLoads,
		Prestress,
		InitialTendon,
		InitialConcrete,
		InitialNonPrestress,
		Gkj,
		PrestressBegin,
		PrestressEnd,
		Imperfections,
		SecondOrderEffects,
		Redistribution,
		Reduction,
		/// <summary>The other loads and the creep and shrinkage loads of a staged section, and the load of a standard section's member.</summary>
		LoadOther,
		LoadCreepShrinkage,
		LoadMember,
		/// <summary>The loads that a moment redistribution and a basic reduction of the forces give.</summary>
		ResultMomentRedistribution,
		ResultBasicReduction,
		/// <summary>The stress a tendon keeps at an age after its long-term losses (105's prestressing table).</summary>
		LongTermLoss,
		/// <summary>No particular kind: the one load of a combination of a section's input loads (105's InputLoadVM rows).</summary>
		None,
		/// <summary>The permanent load of support displacements, the serviceability permanent combination's load (105's InputLoadVM rows).</summary>
		PermanentSupportDisplacement,
		/// <summary>The names 105's reduced loads read the permanent and prestressing loads under.</summary>
		LoadPermanent = PermanentLoad,
		LoadStressing = PrestressLoad,
		/// <summary>The name 105's load rows (InputLoadVM) read the permanent load under.</summary>
		Permanent = PermanentLoad,
		/// <summary>The load kinds of 105's single-check window that have none here: a slab extreme's forces (GravityY), its loads by combination (UltimateBearingCapacity) and its slab and wall loads (COMMON).</summary>
		GravityY = PermanentSupportDisplacement + 1,
		UltimateBearingCapacity,
		COMMON,
		/// <summary>The loads coupled to an earthquake and to the geometry (second order), which the section check's protocol lists apart.</summary>
		CoupledEqLoad,
		CoupledGeoLoad,
		/// <summary>The fibre-reinforced polymer loads and their coefficients, which the SIA protocol leaves out of its load table.</summary>
		FiberReinforcedPolymer,
		FiberReinforcedPolymer_coefficient,
		/// <summary>The ice and water bearing loads, which the GFRP protocol leaves out of its load table.</summary>
		BearingIce,
		BearingWater,
	}
}
