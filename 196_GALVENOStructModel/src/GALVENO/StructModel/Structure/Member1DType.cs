namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The kind of a 1D member. The first four stand at the values of the open model's member
	/// types, which are cast to them.
	/// </summary>
	public enum Member1DType
	{
		Beam,
		Column,
		Rigid,
		Truss,
		BeamSlab,
		Rib,
		Brace,
		CantileverLeft,
		CantileverRight,
		Facade,
		Floor,
		Undefined,

		/// <summary>A continuous check area: a change of its reinforcement touches the results of the whole structure.</summary>
		CONTINUOUS_CHECK_AREA,
		/// <summary>The rib under the name 014's bill of material reads (the enum is never written out by name).</summary>
		RIB = Rib,
	}
}
