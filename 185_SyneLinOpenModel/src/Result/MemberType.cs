namespace SyneLin.OpenModel.Result
{
	public enum MemberType
	{
		NoType,
		Node,
		Member1D,
		Element1D,
		Member2D,
		Element2D,
		Beam,
		Column,
		BeamColumn,
		ColumnBeam,
		SteelBeamColumn,
		Slab,
		PadFoundation,
		beam,
		column
	}
}
