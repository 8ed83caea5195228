using System.Collections.Generic;
using System.Windows;

namespace CI.Geometry2D
{
	/// <summary>
	/// A 2D polyline: a start point and a chain of line and arc segments.
	/// </summary>
	public interface IPolyLine2D
	{
		/// <summary>
		/// The polyline's number, which an opening keeps when it is edited and put back.
		/// </summary>
		int Id { get; set; }

		Point StartPoint { get; set; }

		IList<ISegment2D> Segments { get; }

		/// <summary>
		/// True where the last segment ends at the start point.
		/// </summary>
		bool IsClosed { get; }

		double Length { get; }

		/// <summary>
		/// The rectangle that holds the polyline, its arcs included.
		/// </summary>
		Rect Bounds { get; }

		Rect BoundingBox { get; }

		/// <summary>
		/// Adds a straight segment back to the start point, unless the polyline is closed already.
		/// </summary>
		void Close();

		IPolyLine2D Clone();
	}
}
