namespace SyneLin.OpenModel.Loading
{
	public class PointLoadOnLine : OpenElementId
	{
		public double ExY { get; set; }
		public double ExZ { get; set; }
		public ReferenceElement ReferenceElement { get; set; }
		public double Distance { get; set; }
		public double Fx { get; set; }
		public double Fy { get; set; }
		public double Fz { get; set; }
		public double Mx { get; set; }
		public double My { get; set; }
		public double Mz { get; set; }
	}
}
