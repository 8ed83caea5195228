namespace SyneLin.MprlModel
{
	/// <summary>
	/// The kind of an MPRL table, as the tabs of the MPRL manager group them: materials,
	/// cross-sections, fasteners and plates, and the tables of the other data.
	/// </summary>
	public enum TableContainerType
	{
		Unknown,
		Material,
		Steel,
		Timber,
		Concrete,
		Reinforcement,
		PrestressingSteel,
		CarbonFiberComposite,
		CrossSection,
		Hot,
		CombinedProfiles,
		Plate,
		Fastener,
		Bolt,
		BoltGrade,
		BoltAssembly,
		Screws,
		Database,
		StandardTables,
		UI,

		// The other names under which the callers read the same kinds.
		Materials = Material,
		eSteel = Steel,
		Single = Steel,
		SteelMaterialTable = Steel,
		Single_Wood = Timber,
		MaterialSteelBar = Reinforcement,
		PrestressSteels = PrestressingSteel,
		SteelPrestressing = PrestressingSteel,
		CrossSections = CrossSection,
		CrossSecions = CrossSection,
		CrossSectionTable = CrossSection,
		Cs = CrossSection,
		Css = CrossSection,
		steelPlateThickness = Plate,
		Fasteners = Fastener,
		Bolts = Bolt,
		Bolt_grade = BoltGrade,
	}
}
