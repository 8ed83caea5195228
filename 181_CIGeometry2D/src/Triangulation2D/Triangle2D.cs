namespace CI.Geometry2D.Triangulation2D
{
	/// <summary>
	/// A triangle of a 2D triangulation given by the indices of its three points in the point list.
	/// </summary>
	public class Triangle2D
	{
		public Triangle2D(int p1, int p2, int p3)
		{
			P1 = p1;
			P2 = p2;
			P3 = p3;
		}

		public int P1 { get; set; }

		public int P2 { get; set; }

		public int P3 { get; set; }
	}
}
