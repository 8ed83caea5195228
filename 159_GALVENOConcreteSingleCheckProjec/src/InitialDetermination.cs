namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// How a section's initial state (its stresses and strains before the checked loads) is determined:
	/// estimated by the calculation or given by the user (105's InputLoadsActionStagesConverter tooltips),
	/// determined later (111's stiffness calculator sets Delayed), or after the prestressing of a fully
	/// tensioned unbonded or a partially tensioned bonded section (105's action stages control); the values
	/// after those are the ones 105's protocol, views and view model and 112's controller name.
	/// </summary>
	public enum InitialDetermination
	{
		Estimated,
		UserInput,
		Delayed,
		FullyTensionedUnbonded,
		PartiallyTensionedBonded,
		ByInputForces,
		ByInputStresses,
		CalculationObject,
		Determined,
		Enabled,
		FinalValues,
		Increments,
		None,
		StructElemOnConstrStage,
		UnknownPrestress,
	}
}
