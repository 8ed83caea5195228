namespace GALVENO.StructModel.Loading
{
	/// <summary>The kind of a load case: self weight, a standard permanent or variable case, or prestressing.</summary>
	public enum LoadCaseType
	{
		/// <summary>The self weight of the structure.</summary>
		SelfWeight,

		/// <summary>A permanent case of other loads.</summary>
		PermanentStandard,

		/// <summary>The permanent prestressing of the tendons.</summary>
		PermanentPrestressing,

		/// <summary>A variable case.</summary>
		VariableStandard,

		/// <summary>A variable prestressing case.</summary>
		VariablePrestressing,

		/// <summary>The standard permanent case under the name 112's construction stages read (the alias goes last; nothing prints the kind).</summary>
		PermanentDirect = PermanentStandard,
	}
}
