namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The kind of a member, as its design treats it.
	/// </summary>
	public enum MemberType
	{
		/// <summary>A beam.</summary>
		Beam,

		/// <summary>A column.</summary>
		Column,

		/// <summary>A beam that carries a slab.</summary>
		BeamSlab,

		/// <summary>A beam and column.</summary>
		BeamColumn,

		/// <summary>A slab.</summary>
		Slab,

		/// <summary>A slab spanning both ways.</summary>
		TwoWaySlab,

		/// <summary>A slab spanning one way.</summary>
		OneWaySlab,

		/// <summary>A shell.</summary>
		Shell,

		/// <summary>A plate.</summary>
		Plate,

		/// <summary>A wall.</summary>
		Wall,

		/// <summary>The name 105's member data helper uses for TwoWaySlab.</summary>
		Slab2W = TwoWaySlab,
	}
}
