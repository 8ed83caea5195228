namespace SyneLin.OpenModel.Geometry3D
{
	public class PointOnLine3D : OpenElementId
	{
		public ReferenceElement Line { get; set; }
		public ReferenceElement Element { get; set; }
		public double RelativePosition { get; set; }
		public double RelativeValue { get; set; }
		public double RelativeDistanceFromInsertionPoint { get; set; }
		public double Offset { get; set; }
	}
}
