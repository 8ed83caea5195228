namespace GALVENO.StructModel.Loading
{
	/// <summary>What a load case stands for within its kind; for prestressing, the kind of tendons it stresses.</summary>
	public enum LoadCaseSubType
	{
		/// <summary>A case of the model's own loads.</summary>
		Standard,

		/// <summary>The prestress of pretensioned tendons.</summary>
		Pretension,

		/// <summary>The prestress of post-tensioned tendons.</summary>
		Posttension,

		/// <summary>The time-dependent losses (creep) of the prestress.</summary>
		CreepT,
	}
}
