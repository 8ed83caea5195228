namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// How a section's initial state (its stresses and strains before the checked loads) is determined:
	/// estimated by the calculation or given by the user (105's InputLoadsActionStagesConverter tooltips),
	/// determined later (111's stiffness calculator sets Delayed), or after the prestressing of a fully
	/// tensioned unbonded or a partially tensioned bonded section (105's action stages control).
	/// </summary>
	public enum InitialDetermination
	{
		Estimated,
		UserInput,
		Delayed,
		FullyTensionedUnbonded,
		PartiallyTensionedBonded,
	}
}
