namespace PrideZa.TeklaShared.Descriptors
{
	/// <summary>
	/// One edge of a bent plate that a weld joins: the operation of the plate, the index of its edge and
	/// the weld's thickness. The welds are read from these in pairs (the welded edge, then the surface edge).
	/// </summary>
	public class RelationWeldBentPlate
	{
		public int OperationId { get; set; }

		public int EdgeInx { get; set; }

		public double Thickness { get; set; }
	}
}
