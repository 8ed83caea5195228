namespace SyneLin.OpenModel.Connection
{
	public class CutBeamByBeamData : OpenElementId
	{
		public ReferenceElement CuttingObject { get; set; }
		public DistanceComparison DistanceComparison { get; set; }
		public DistanceComparison PlaneOfCut { get; set; }
		public ReferenceElement ModifiedObject { get; set; }
		public bool IsWeld { get; set; }
		public CutOrientation Orientation { get; set; }
		public CutMethod Method { get; set; }
		public DistanceComparison PlaneOnCuttingObject { get; set; }
		public double Offset { get; set; }
		public WeldType WeldType { get; set; }
		public double WeldThickness { get; set; }
	}
}
