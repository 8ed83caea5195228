namespace GALVENO.Concrete.SingleCheckProject.Builder
{
	/// <summary>
	/// How the results a 1D results reader (<see cref="ResultHelper1D"/>) hands over were worked out,
	/// and so how a section's stages, tendon forces and losses are taken from them.
	/// </summary>
	public enum CalculationType
	{
		Standard,
		TDA,
		BeamLikeCalc,
		FiniteElement,
		StagedStandard,
		StagedWithComponentForces,
		StressCalculation,
		HistoryOfStresses,
		Transfer,
		Combination,
		Global,
		PositionBased,
		TimeBased,
		LTloss,
		Elastic,
		ElasticGlobalForce,
		ElasticLocalForce,
		ElasticDef,
		Critical1,
		Critical3,
		DesignMember,
		SectionTendonOnly,
		DesignMemberAndSectionTendon,
	}
}
