using System.Collections.Generic;
using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A 2D polygon: its vertices in order, the last one joined back to the first.
	/// </summary>
	public interface IPolygon2D : IList<Point>
	{
		/// <summary>
		/// The area that the polygon encloses (never negative).
		/// </summary>
		double Area { get; }

		/// <summary>
		/// The rectangle that holds the vertices.
		/// </summary>
		Rect Bounds { get; }

		void AddPoint(Point point);

		/// <summary>
		/// Adds the vertex unless it repeats the last one.
		/// </summary>
		void AddVertexChecked(Point point);

		Point GetPoint(int index);

		/// <summary>
		/// Repeats the first vertex at the end, unless the last one is that vertex already.
		/// </summary>
		void Close();
	}
}
