namespace CI.ApplicationSettings
{
	/// <summary>
	/// The kinds of shared settings a project keeps, one file each.
	/// </summary>
	public enum SettingsType
	{
		/// <summary>The names the settings templates on disk give the code, cost and pre-design kinds.
		/// CodeSettings stands first so that Mono prints each of these values under its first name
		/// (Code, Cost, PreDesign), the name PersistentSettings and the template folders are named by.</summary>
		CodeSettings = Code,

		/// <summary>The design code's check options.</summary>
		Code = 0,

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

		CostSettings = Cost,

		PreDesignSettings = PreDesign,

		/// <summary>The templates saved as a design code's defaults (020's OpenProjectAction takes the
		/// unit system of the first one on the disk).</summary>
		Default = SystemSettings + 1,

		// Values that files of another version name (ConDataProviderService.SettingsExport): appended, so stored numbers keep theirs.
		CustomAppSettings = Default + 1,
	}
}
