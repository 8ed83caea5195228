using System.Windows;

namespace CI.GiCL2D
{
	/// <summary>
	/// A polygon read from an array of its vertices.
	/// </summary>
	public class BoxArrayPoint : PolygonReader
	{
		public BoxArrayPoint(Point[] points)
			: base(points ?? new Point[0])
		{
			Value = points ?? new Point[0];
		}

		/// <summary>
		/// The vertices as given.
		/// </summary>
		public Point[] Value { get; }

		public int Length => Value.Length;
	}
}
