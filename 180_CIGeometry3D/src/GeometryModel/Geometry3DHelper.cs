using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry3D.GeometryModel
{
	/// <summary>
	/// Finds the model's nodes on lines by the line or the point they stand on.
	/// </summary>
	public static class Geometry3DHelper
	{
		/// <summary>
		/// The nodes whose base point lies on the polyline, in the order they are given.
		/// </summary>
		public static IList<INodeOnLine> GetNodeOnLine(IPolyLine3D polyline, IEnumerable<INodeOnLine> nodes)
		{
			return (nodes ?? Enumerable.Empty<INodeOnLine>())
				.Where(n => polyline != null && n?.BasePointOnLine?.PolyLine != null && n.BasePointOnLine.PolyLine.Equals(polyline))
				.ToList();
		}

		/// <summary>
		/// The nodes whose base point is the point, or stands where it stands.
		/// </summary>
		public static IList<INodeOnLine> GetNodeOnPoint(IPoint3D point, IEnumerable<INodeOnLine> nodes)
		{
			return (nodes ?? Enumerable.Empty<INodeOnLine>())
				.Where(n => point != null && n?.BasePointOnLine != null
					&& (ReferenceEquals(n.BasePointOnLine, point) || GeomOperation.Distance(n.BasePointOnLine, point) < GeomOperation.Tolerance))
				.ToList();
		}
	}
}
