namespace SyneLin.WsLibCssService
{
	/// <summary>
	/// The kind of material a library item holds: one value per kind. The kinds are bits, as the
	/// callers that OR them use them (022's LibCssItemVM sums a section's kinds; a filter ORs the
	/// kinds it takes), and 0 is no kind. Steel is 2, the view profile that 109's StateHelper
	/// starts the application with ((MaterialType)2), the kind every project defaults to.
	/// The names after the kinds are the names other parts' versions give the same kinds; each is
	/// the kind itself, so a kind set under one name is found under another.
	/// </summary>
	public enum MaterialType
	{
		Undefined = 0,
		Concrete = 1,
		Steel = 2,
		Reinforcement = 4,
		Prestress = 8,
		BoltGrade = 16,
		Weld = 32,
		Timber = 64,
		/// <summary>The soil of 084's geometry task, beside its steel and concrete.</summary>
		MATERIAL_TYPE_SOIL = 128,
		/// <summary>Steel and concrete together: 084's composite project.</summary>
		composite = Concrete | Steel,
		PrestressingReinforcing = Concrete | Reinforcement | Prestress,
		/// <summary>Every kind: 084's editor skips its material check for it.</summary>
		All = Concrete | Steel | Reinforcement | Prestress | BoltGrade | Weld | Timber | MATERIAL_TYPE_SOIL,

		// No kind: 051's project factory (Unknown) and wizard (INVALID), 084's geometry task.
		Unknown = Undefined,
		INVALID = Undefined,
		MATERIAL_TYPE_UNDEFINED = Undefined,

		// Concrete under the names of 020, 022, 026 (C, its settings template), 051, 058 and 084.
		CONCRETE = Concrete,
		concrete = Concrete,
		concr = Concrete,
		eConcrete = Concrete,
		EN_CONCRETE = Concrete,
		MtConcrete = Concrete,
		MATERIAL_TYPE_CONCRETE = Concrete,
		C = Concrete,

		// Steel under the names of 020, 022, 026 (S), 031 (a built profile's CrossSections),
		// 051 (Metal among them), 058, 077 (eN), 084, 101 and 143.
		STEEL = Steel,
		steel = Steel,
		M_Steel = Steel,
		ePureSteel = Steel,
		Metal = Steel,
		MtSteel = Steel,
		MATERIAL_TYPE_STEEL = Steel,
		TypeSteel = Steel,
		_tSteel = Steel,
		StandardSteel = Steel,
		TpSteel = Steel,
		fyfuSteel = Steel,
		eN = Steel,
		CrossSections = Steel,
		S = Steel,

		// Reinforcement under the names of 058 (its anchor bars' Bar among them) and 084 (Fabric,
		// the mesh it tells apart from bars, reads the same kind).
		REINFORCEMENT = Reinforcement,
		REBAR = Reinforcement,
		Rebars = Reinforcement,
		SteelRebar = Reinforcement,
		mtcReinforcing = Reinforcement,
		MtReinfSteel = Reinforcement,
		Bar = Reinforcement,
		Fabric = Reinforcement,

		// Prestress under the names of 058 (the DRD material items) and 084.
		PrestressingSteel = Prestress,
		Tendon = Prestress,
		MtPrestSteel = Prestress,

		// Bolt grades under the names of 051 and 143 (Bolt, Fastener) and 097 (Screw).
		Bolt = BoltGrade,
		Fastener = BoltGrade,
		Screw = BoltGrade,

		// Values that files of another version name (GeneralPlateLibCmd, OpeningLibCmd, ConDataExtend; the plates' steel and the fasteners' grade): appended, so stored numbers keep theirs.
		ConnectionPlateMaterial = Steel,
		Plate = Steel,
		FastenerMat = BoltGrade
	}
}
