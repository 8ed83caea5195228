namespace CI.ApplicationSettings
{
	/// <summary>
	/// The kinds of shared settings a project keeps, one file each.
	/// </summary>
	public enum SettingsType
	{
		/// <summary>The design code's check options.</summary>
		Code,

		/// <summary>The unit costs of the cost estimate.</summary>
		Cost,

		/// <summary>The pre-design (rounding, bolt distances, manufacturing) options.</summary>
		PreDesign,

		/// <summary>The solver's mesh and load step options.</summary>
		Solver,

		/// <summary>The concrete check's safety factors.</summary>
		Concrete,

		Materials,

		SystemSettings,

		/// <summary>The names the settings templates on disk give the code, cost and pre-design kinds.</summary>
		CodeSettings = Code,

		CostSettings = Cost,

		PreDesignSettings = PreDesign,
	}
}
