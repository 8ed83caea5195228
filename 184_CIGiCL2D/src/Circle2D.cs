using System.Windows;

namespace CI.GiCL2D
{
	/// <summary>
	/// A circle of the plane: its centre and radius.
	/// </summary>
	public class Circle2D
	{
		public Circle2D(Point center, double radius)
		{
			Center = center;
			Radius = radius;
		}

		public Point Center { get; set; }

		public double Radius { get; set; }
	}
}
