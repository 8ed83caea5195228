namespace SyneLin.OpenModel.Geometry2D
{
	public class Vector2D
	{
		public double X { get; set; }
		public double Y { get; set; }
	}
}
