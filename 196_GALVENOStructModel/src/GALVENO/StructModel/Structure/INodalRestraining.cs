namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// Which buckling directions a node of a system length holds: a held direction ends the
	/// buckling length there.
	/// </summary>
	public interface INodalRestraining
	{
		bool YY { get; set; }

		bool ZZ { get; set; }

		bool YZ { get; set; }

		bool Ltb { get; set; }

		bool LtbBottomSide { get; set; }

		bool LtbUpperSide { get; set; }

		bool DefYY { get; set; }

		bool DefZZ { get; set; }

		bool Mcr { get; set; }
	}
}
