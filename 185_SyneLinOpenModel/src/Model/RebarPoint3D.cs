namespace SyneLin.OpenModel.Model
{
	public class RebarPoint3D
	{
		public double BendRadius { get; set; }
		public double X { get; set; }
		public double Y { get; set; }
		public double Z { get; set; }
	}
}
