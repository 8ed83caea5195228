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
	}
}
