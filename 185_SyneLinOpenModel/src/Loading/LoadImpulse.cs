namespace SyneLin.OpenModel.Loading
{
	public class LoadImpulse
	{
		public double P { get; set; }
		public double M { get; set; }
		public double InverseClothoidRate { get; set; }
		public double X { get; set; }
		public double Y { get; set; }
		public double Z { get; set; }
	}
}
