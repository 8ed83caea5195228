namespace SyneLin.OpenModel.Geometry2D
{
	public class Point2D
	{
		public double X { get; set; }
		public double Y { get; set; }
	}
}
