namespace SyneLin.OpenModel.Connection
{
	public class BeamLoadsImportMappingData
	{
		public int BeamID { get; set; }
		public int CADBeamID { get; set; }
		public double CoeffVM_X { get; set; }
		public double CoeffVM_Y { get; set; }
		public double CoeffVM_Z { get; set; }
	}
}
