namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The kind of a member, as its design treats it. The kinds are flags: 105's code values
	/// give the kinds a value holds for as their union and filter them by a mask.
	/// </summary>
	[System.Flags]
	public enum MemberType
	{
		/// <summary>No kind (no filter).</summary>
		NONE = 0,

		/// <summary>A beam.</summary>
		Beam = 1,

		/// <summary>A column.</summary>
		Column = 2,

		/// <summary>A beam that carries a slab.</summary>
		BeamSlab = 4,

		/// <summary>A beam and column.</summary>
		BeamColumn = 8,

		/// <summary>A slab.</summary>
		Slab = 16,

		/// <summary>A slab spanning both ways.</summary>
		TwoWaySlab = 32,

		/// <summary>A slab spanning one way.</summary>
		OneWaySlab = 64,

		/// <summary>A shell.</summary>
		Shell = 128,

		/// <summary>A plate.</summary>
		Plate = 256,

		/// <summary>A wall.</summary>
		Wall = 512,

		/// <summary>A pad foundation.</summary>
		PadFoundation = 1024,

		/// <summary>A steel beam-column.</summary>
		SteelBeamColumn = 2048,

		/// <summary>A composite beam (a beam with a slab cast on it).</summary>
		CompositeBeam = 4096,

		/// <summary>Every kind.</summary>
		ALL = Beam | Column | BeamSlab | BeamColumn | Slab | TwoWaySlab | OneWaySlab | Shell | Plate | Wall | PadFoundation | SteelBeamColumn | CompositeBeam,

		/// <summary>The name 105's code values' member filter uses for ALL.</summary>
		All = ALL,

		/// <summary>The name 105's member data helper uses for TwoWaySlab.</summary>
		Slab2W = TwoWaySlab,

		/// <summary>The members of one axis whose kind the member data's member type chooses (beam, column, beam-slab, beam-column).</summary>
		AllBeamTypes = Beam | Column | BeamSlab | BeamColumn,

		/// <summary>The two-dimensional members whose kind the member data's two-way slab type chooses.</summary>
		AllTwoWaySlabTypes = TwoWaySlab | Shell | Plate | Wall,

		/// <summary>The name 105's SIA report settings use for PadFoundation.</summary>
		Pad_Footing = PadFoundation,

		/// <summary>A cross-section checked on its own, with no member around it.</summary>
		MT_CROSS_SECTION = 8192,

		/// <summary>The kinds of 105's single-check window that have none here: a member of load finite elements and a 2D diaphragm.</summary>
		LOAD_FINITE_ELEMENT = 16384,

		DIAPHRAGM_2D = 32768,

		/// <summary>A beam or column checked in its cross-sections (the section check's protocol lists its coupled loads).</summary>
		CsBeam_Or_Column = 65536,

		/// <summary>A wall of no class (105's section data shows its fire resistance position, as for a column).</summary>
		WallUnclassificated = 131072,

		/// <summary>A base plate (105's section data shows its fire resistance position, as for a column).</summary>
		Baseplate = 262144,

		/// <summary>The kinds 105's ViewVisibilityButtonConverter and RibbonGroupBoxVisibilityConverter name, with no built counterpart.</summary>
		ECmWithKey = 524288,

		SCMWal = 1048576,

		EdgeExposedPart = 2097152,
	}
}
