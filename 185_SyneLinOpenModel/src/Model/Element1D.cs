namespace SyneLin.OpenModel.Model
{
	public class Element1D : OpenElementId
	{
		public string Name { get; set; }
		public ReferenceElement Segment { get; set; }
		public ReferenceElement CrossSectionBegin { get; set; }
		public ReferenceElement CrossSectionEnd { get; set; }
		public double RotationRx { get; set; }
		public ReferenceElement CrossSection1 { get; set; }
		public ReferenceElement CrossSection2 { get; set; }
		public double EccentricityBeginX { get; set; }
		public double EccentricityBeginY { get; set; }
		public double EccentricityBeginZ { get; set; }
		public double EccentricityEndX { get; set; }
		public double EccentricityEndY { get; set; }
		public double EccentricityEndZ { get; set; }
	}
}
