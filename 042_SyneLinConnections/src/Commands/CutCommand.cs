/*
 * Tests whether each plate's outline has one segment that IsPointOnSegment accepts for both end
 * points of the first segment of that plate's polyline, and returns true only when both plates
 * pass.
 */
using System.Linq;
using CI.Geometry3D;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Commands
{
	[System.Runtime.InteropServices.Guid("85931E91-A263-499E-954A-A2E19A0A5808")]
	public partial class CutCommand : ConnectionCommandBase
	{
		/// <summary>
		/// Each plate is tested only against its own polyline, and the two plates or polylines are
		/// never compared with each other.
		/// </summary>
		private static bool HasOppositeParallelSegments(IPlate plate1, IPolyLine3D poly1, IPlate plate2, IPolyLine3D poly2)
		{
			var outline1 = plate1.Region.Outline;
			// Only the first polyline segment is used, and ElementAt(0) throws if the polyline has
			// no segments.
			var poly1p1 = poly1.Segments.ElementAt(0).StartPoint;
			var poly1p2 = poly1.Segments.ElementAt(0).EndPoint;
			var outline2 = plate2.Region.Outline;
			var poly2p1 = poly2.Segments.ElementAt(0).StartPoint;
			var poly2p2 = poly2.Segments.ElementAt(0).EndPoint;
			bool found1 = false;
			// The loop stops at the first outline segment that accepts both points, and an empty
			// outline leaves found1 false.
			foreach (var seg in outline1.Segments)
			{
				bool onSegment1 = IsPointOnSegment(poly1p1, seg);
				bool onSegment2 = IsPointOnSegment(poly1p2, seg);
				if (onSegment1 && onSegment2)
				{
					found1 = true;
					break;
				}
			}
			bool found2 = false;
			foreach (var seg in outline2.Segments)
			{
				bool onSegment1 = IsPointOnSegment(poly2p1, seg);
				bool onSegment2 = IsPointOnSegment(poly2p2, seg);
				if (onSegment1 && onSegment2)
				{
					found2 = true;
					break;
				}
			}

			return found1 && found2;
		}
	}
}
