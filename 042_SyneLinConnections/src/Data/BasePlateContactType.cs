namespace SyneLin.Connections.Data
{
	/// <summary>
	/// How a base plate sits on its concrete block. The parts name each kind in several ways; the
	/// names of one kind are one value.
	/// </summary>
	public enum BasePlateContactType
	{
		/// <summary>The plate lies directly on the concrete.</summary>
		Fixed,

		/// <summary>A mortar joint of some thickness lies between the plate and the concrete.</summary>
		Mortar,

		/// <summary>A gap: the plate stands off the concrete on its anchors.</summary>
		Gap,

		/// <summary>A shear lug under the plate takes the shear into the concrete.</summary>
		ShearIron,

		Direct = Fixed,
		DirectContact = Fixed,
		ContactOnConcrete = Fixed,
		CONCRETE = Fixed,
		MortarJoint = Mortar,
		GROUT = Mortar,
		GapContact = Gap,
		Anchoring = Gap,

		// Values that files of another version name (BasePlateLibCmd, ConDataExtend): appended, so stored numbers keep theirs.
		TransferedVelocityBeam = 4,
		StiffPlate = 5,
		DirectContactWithColumn = 6,

		// A value that 101's first-commit check task names (its anchors' lever arm): appended, a new number.
		LeverArm = 7,

		// Names that 031's anchor reports give the lever-arm value (tension and compression tables, shear formula).
		WithLeverArm = LeverArm,
		SteelPlasticDistribution = LeverArm,
		ShearCorner = LeverArm,

		// Names that files of another version give these values (ConnEditorItem).
		Stand_off = Gap,
	}
}
