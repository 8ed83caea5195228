namespace SyneLin.WsLibCssService
{
	/// <summary>
	/// The kind of material a library item holds.
	/// </summary>
	public enum MaterialType
	{
		Concrete,
		Steel,
		Reinforcement,
		STEEL,
		BoltGrade,
		CONCRETE,
		Weld,
		MATERIAL_TYPE_STEEL,
		steel,
		Timber,
		Prestress,
		mtcReinforcing,
		MtSteel,
		MtConcrete,
		concrete,
		REBAR,
		Rebars,
		Tendon,
		All,
		MATERIAL_TYPE_UNDEFINED,
		MATERIAL_TYPE_CONCRETE,
		MATERIAL_TYPE_SOIL,
		SteelRebar,
		Fabric,
		Undefined,
		Bolt,
		TypeSteel,
		eN,
		fyfuSteel,
		MtReinfSteel,
		MtPrestSteel,
		composite,
		_tSteel,
		StandardSteel,
		concr,
		EN_CONCRETE,
		Bar,
		REINFORCEMENT,
		eConcrete,
		M_Steel,
		Unknown,
		ePureSteel,
		INVALID,
		TpSteel,
		Screw,
		Metal,
		CrossSections,
		Fastener,
		/// <summary>Steel and concrete as the one-letter kinds that 026's settings template selector tells apart.</summary>
		S,
		C,
		/// <summary>Prestress under the name the DRD material items use.</summary>
		PrestressingSteel = Prestress
	}
}
