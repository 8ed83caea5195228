namespace GALVENO.UI.Common
{
	/// <summary>
	/// A point of the plane as a class (an outline point of an editor's list, a position that a
	/// library command keeps), turned to and from <see cref="System.Windows.Point"/> explicitly.
	/// </summary>
	public class PointClass
	{
		public PointClass()
		{
		}

		public PointClass(double x, double y)
		{
			X = x;
			Y = y;
		}

		public double X { get; set; }

		public double Y { get; set; }

		public static explicit operator PointClass(System.Windows.Point point)
		{
			return new PointClass(point.X, point.Y);
		}

		public static explicit operator System.Windows.Point(PointClass point)
		{
			return new System.Windows.Point(point.X, point.Y);
		}
	}
}
