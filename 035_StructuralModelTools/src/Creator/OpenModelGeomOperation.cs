/*
 * Finds the node where the members of a connection meet, splits elements at that node, and turns a
 * chain of members so they all run the same way. GetConnectionPoint first looks for an end point
 * shared by every segment. Failing that, it intersects segments of different members. It then
 * reuses a matching end point or adds the new point to the model, and splits each member's element
 * at it through DevideElement. DevideElement shortens the original element and inserts a clone
 * after it, giving new objects ids one above the model maximum. SortBeams decides, per member,
 * whether to reverse it, and flips result positions to match.
 */
using CI.Mathematics;
using CI.Math;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Result;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Linq;
using StructuralModelTools.Properties;

namespace StructuralModelTools.Creator
{
    public static class OpenModelGeomOperation
    {
        /// <summary>
        /// One logger shared by all static methods; failure paths here log an informational message
        /// and return instead of throwing.
        /// </summary>
        private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger(Resources.Localization.Logger, LoggerCreationOptions.Default);

		public static void GetConnectionPoint(ConnectionPoint connection, OpenModel openStructModel)
		{
			List<LineSegment3D> segmentList = new List<LineSegment3D>();
			List<Point3D> endPoints = new List<Point3D>();
			Point3D startPoint = null;
			Point3D endPoint = null;
			foreach (ConnectedMember connectedMember in connection.ConnectedMembers)
			{
				foreach (ReferenceElement elementRef in (connectedMember.MemberId.Element as Member1D).Elements1D)
				{
					LineSegment3D segment = (elementRef.Element as Element1D).Segment.Element as LineSegment3D;
					segmentList.Add(segment);
					startPoint = segment.StartPoint.Element as Point3D;
					endPoint = segment.EndPoint.Element as Point3D;
					endPoints.Add(startPoint);
					endPoints.Add(endPoint);
				}
			}
			// Only the start and end points of the last segment visited are tested; either becomes
			// the node if every collected segment has that exact point object as one of its ends.
			if (segmentList.Where((LineSegment3D s) => s.EndPoint.Element == startPoint || s.StartPoint.Element == startPoint).Count() == segmentList.Count())
			{
				connection.Node = new ReferenceElement(startPoint);
				return;
			}
			if (segmentList.Where((LineSegment3D s) => s.EndPoint.Element == endPoint || s.StartPoint.Element == endPoint).Count() == segmentList.Count())
			{
				connection.Node = new ReferenceElement(endPoint);
				return;
			}
			// The cross join with Item1.Id < Item2.Id yields each unordered pair of segments once,
			// so n segments with distinct ids give n(n-1)/2 pairs.
			List<Tuple<LineSegment3D, LineSegment3D>> segmentPairs = segmentList
				.SelectMany((LineSegment3D item) => segmentList, (LineSegment3D item, LineSegment3D item2) => new { item, item2 })
				.Where(a => a.item.Id < a.item2.Id)
				.Select(a => new Tuple<LineSegment3D, LineSegment3D>(a.item, a.item2))
				.ToList();
			Point3D intersectPoint = null;
			// Segments of the same member are skipped, because consecutive elements of one member
			// meet at their own internal joints, not at the connection node.
			foreach (Tuple<LineSegment3D, LineSegment3D> pair in segmentPairs)
			{
				if (pair.Item1.Id == pair.Item2.Id || IsSameMember(connection.ConnectedMembers, pair.Item1, pair.Item2))
				{
					continue;
				}
				Point3D intersection = GetIntersection(pair.Item1, pair.Item2);
				if (intersection == null)
				{
					continue;
				}
				// Intersections within 0.001 per axis count as one point; a second, different one
				// means the members do not meet in a single point, so Node is left unset.
				if (intersectPoint != null && !IsEqual(intersection, intersectPoint, 0.001))
				{
					ideaLogger.LogInformation(Resources.Localization.SMTLog020, null);
					return;
				}
				intersectPoint = intersection;
			}
			// Reuses an existing end point within 0.0001 per axis instead of duplicating it, e.g.
			// an intersection at (2.00005, 0, 0) matches the end point (2, 0, 0).
			Point3D existingPoint = endPoints.Find((Point3D p) => p.X.IsEqual(intersectPoint.X, 0.0001) && p.Y.IsEqual(intersectPoint.Y, 0.0001) && p.Z.IsEqual(intersectPoint.Z, 0.0001));
			if (existingPoint != null)
			{
				connection.Node = new ReferenceElement(existingPoint);
				// For each member, the first element whose segment contains the point is split;
				// DevideElement returns unchanged when the point is already an end of that
				// element.
				foreach (ConnectedMember connectedMember in connection.ConnectedMembers)
				{
					foreach (ReferenceElement elementRef in (connectedMember.MemberId.Element as Member1D).Elements1D)
					{
						if (IsPointOnLine((elementRef.Element as Element1D).Segment.Element as LineSegment3D, existingPoint))
						{
							DevideElement(openStructModel, connectedMember.MemberId.Element as Member1D, elementRef.Element as Element1D, existingPoint);
							break;
						}
					}
				}
				return;
			}
			// No end point matches, so the computed point is registered in the model before the
			// node and the split segments reference it.
			openStructModel.AddObject(intersectPoint);
			connection.Node = new ReferenceElement(intersectPoint);
			foreach (ConnectedMember connectedMember in connection.ConnectedMembers)
			{
				foreach (ReferenceElement elementRef in (connectedMember.MemberId.Element as Member1D).Elements1D)
				{
					if (IsPointOnLine((elementRef.Element as Element1D).Segment.Element as LineSegment3D, intersectPoint))
					{
						DevideElement(openStructModel, connectedMember.MemberId.Element as Member1D, elementRef.Element as Element1D, intersectPoint);
						break;
					}
				}
			}
		}
		
		/// <summary>
		/// Keeps only members with an element whose segment starts or ends at the node's point,
		/// compared by Id; each member is kept once, in its original order. A null connection or a
		/// node that is not a Point3D leaves the list unchanged.
		/// </summary>
		public static void DeleteUnusedConnMembers(ConnectionPoint connection)
		{
			if (connection == null)
			{
				return;
			}
			if (!(connection.Node.Element is Point3D point))
			{
				return;
			}
			List<ConnectedMember> list = new List<ConnectedMember>();
			foreach (ConnectedMember connectedMember in connection.ConnectedMembers)
			{
				foreach (ReferenceElement referenceElement in (connectedMember.MemberId.Element as Member1D).Elements1D)
				{
					LineSegment3D lineSegment3D = (referenceElement.Element as Element1D).Segment.Element as LineSegment3D;
					if (lineSegment3D.EndPoint.Id == point.Id || lineSegment3D.StartPoint.Id == point.Id)
					{
						if (!list.Contains(connectedMember))
						{
							list.Add(connectedMember);
						}
					}
				}
			}
			connection.ConnectedMembers = list;
		}

		/// <summary>
		/// True when one connected member has elements on both segments.
		/// </summary>
		private static bool IsSameMember(List<ConnectedMember> members, LineSegment3D lineSegment1, LineSegment3D lineSegment2)
		{
			foreach (ConnectedMember member in members)
			{
				List<ReferenceElement> referenceElements = (member.MemberId.Element as Member1D).Elements1D;
				// Segments are compared by reference, so two distinct segment objects with equal
				// coordinates do not count as the same.
				if (referenceElements.FirstOrDefault((ReferenceElement e) => (e.Element as Element1D).Segment.Element == lineSegment1) != null && referenceElements.FirstOrDefault((ReferenceElement e) => (e.Element as Element1D).Segment.Element == lineSegment2) != null)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Each of X, Y and Z must be within tolerance on its own; a null argument makes the result
		/// false, even when both are null.
		/// </summary>
		public static bool IsEqual(Point3D point1, Point3D point2, double tolerance)
		{
			if (point1 == null || point2 == null)
			{
				return false;
			}
			if (point1.X.IsEqual(point2.X, tolerance) && point1.Y.IsEqual(point2.Y, tolerance) && point1.Z.IsEqual(point2.Z, tolerance))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Searches segments in model order, takes the first one containing the point, finds the
		/// element using it, then scans every member for a reference to that element. It splits
		/// once and returns true; it returns false if no segment contains the point or no member
		/// references the element. First() throws when no element uses the segment.
		/// </summary>
		public static bool DevideElement(OpenModel openStructModel, Point3D point)
		{
			foreach (LineSegment3D segment in openStructModel.LineSegment3D)
			{
				if (IsPointOnLine(segment, point))
				{
					Element1D element = openStructModel.Element1D.Where((Element1D s) => s.Segment.Element as LineSegment3D == segment).First();
					foreach (Member1D member in openStructModel.Member1D)
					{
						foreach (ReferenceElement referenceElement in member.Elements1D)
						{
							if ((referenceElement.Element as Element1D) == element)
							{
								DevideElement(openStructModel, member, element, point, null);
								return true;
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Builds a cross-section interpolated at the point's relative position along the element,
		/// e.g. length 10 and point 4 from the start give 0.4. It gets id max+1 and is added to the
		/// model. It becomes the end of the first part and the start of the second.
		/// </summary>
		public static void DevideTaperedElement(OpenModel openStructModel, Member1D member, Element1D element, Point3D point)
		{
			double length = GetElementLength(element);
			CrossSectionComponent middleCss = CreateCssAtPosition(VectorMagnitude(GetVector((element.Segment.Element as LineSegment3D).StartPoint.Element as Point3D, point)) / length, element.CrossSectionBegin.Element as CrossSectionComponent, element.CrossSectionEnd.Element as CrossSectionComponent);
			middleCss.Id = openStructModel.GetMaxId(middleCss) + 1;
			openStructModel.AddObject(middleCss);
			DevideElement(openStructModel, member, element, point, middleCss);
		}

		/// <summary>
		/// The point is on the segment when its distances to both ends sum to the segment length
		/// within 0.001. Example: segment (0,0,0)-(10,0,0), point (4,0,0): 4+6=10, true; point
		/// (4,3,0): 5+6.708=11.708, false. End points count as on the segment.
		/// </summary>
		public static bool IsPointOnLine(LineSegment3D segment, Point3D point)
		{
			Vector3D segmentVector = GetVector(segment);
			Vector3D toStartVector = GetVector(point, segment.StartPoint.Element as Point3D);
			Vector3D toEndVector = GetVector(point, segment.EndPoint.Element as Point3D);

			if (VectorMagnitude(segmentVector).IsEqual(VectorMagnitude(toStartVector) + VectorMagnitude(toEndVector), 0.001))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Matches a segment joining the two point objects in either direction, by reference;
		/// returns null if none.
		/// </summary>
		public static Segment3D GetSegment(OpenModel openStructModel, Point3D point1, Point3D point2)
		{
			return openStructModel.LineSegment3D.Find((LineSegment3D p) => ((p.StartPoint.Element as Point3D) == point1 && (p.EndPoint.Element as Point3D) == point2) || ((p.StartPoint.Element as Point3D) == point2 && (p.EndPoint.Element as Point3D) == point1));
		}

		/// <summary>
		/// A position at or past the element count logs and returns 0.
		/// </summary>
		public static double GetElementLength(Member1D member, int elementPosition)
		{
			if (elementPosition >= member.Elements1D.Count)
			{
				ideaLogger.LogInformation(Resources.Localization.SMTLog037, null);
				return 0.0;
			}
            return GetSegmentLength((member.Elements1D[elementPosition].Element as Element1D).Segment.Element as Segment3D);
		}

		public static double GetElementLength(Element1D element1D)
		{
			return GetSegmentLength(element1D.Segment.Element as LineSegment3D);
		}

		/// <summary>
		/// Length is the distance between the end points of a straight segment; an arc segment is
		/// logged first.
		/// </summary>
		public static double GetSegmentLength(Segment3D segment3D)
		{
			if (segment3D is ArcSegment3D)
			{
				ideaLogger.LogInformation(Resources.Localization.SMTLog014, null);
			}
			return VectorMagnitude(GetVector(segment3D as LineSegment3D));
		}

		/// <summary>
		/// Returns the member's first element whose segment starts (startPoint true) or ends
		/// (false) at this exact point object; null if none.
		/// </summary>
		public static Element1D GetElement(Member1D member, Point3D point, bool startPoint)
		{
			if (startPoint)
			{
				ReferenceElement startEle = member.Elements1D.FirstOrDefault((ReferenceElement e) => ((e.Element as Element1D).Segment.Element as Segment3D).StartPoint.Element == point);
				if (startEle != null)
				{
					return startEle.Element as Element1D;
				}
			}
			else
			{
				ReferenceElement endEle = member.Elements1D.FirstOrDefault((ReferenceElement e) => ((e.Element as Element1D).Segment.Element as Segment3D).EndPoint.Element == point);
				if (endEle != null)
				{
					return endEle.Element as Element1D;
				}
			}
			return null;
		}

		/// <summary>
		/// Gets element including point
		/// </summary>
		public static Element1D GetElement(OpenModel openStructModel, Point3D point, out Member1D member)
		{
			// Same search as the public DevideElement overload: first segment in model order
			// containing the point, the element on it, then the first member referencing that
			// element. If nothing matches, member is set to null.
			foreach (LineSegment3D segment in openStructModel.LineSegment3D)
			{
				if (IsPointOnLine(segment, point))
				{
					Element1D element = openStructModel.Element1D.Where((Element1D s) => s.Segment.Element as LineSegment3D == segment).First();
					foreach (Member1D candidateMember in openStructModel.Member1D)
					{
						foreach (ReferenceElement referenceElement in candidateMember.Elements1D)
						{
							if ((referenceElement.Element as Element1D) == element)
							{
								member = candidateMember;
								return element;
							}
						}
					}
				}
			}
			member = null;
			return null;
		}

		/// <summary>
		/// Returns point defined by the intersection of lines defined by its two end points.
		/// https://www.geeksforgeeks.org/program-for-point-of-intersection-of-two-lines/
		/// </summary>
		private static Point3D GetIntersection(LineSegment3D line1, LineSegment3D line2)
		{
			Vector3D direction1 = GetVector(line1.StartPoint.Element as Point3D, line1.EndPoint.Element as Point3D);
			Vector3D direction2 = GetVector(line2.StartPoint.Element as Point3D, line2.EndPoint.Element as Point3D);
			// The cross product of the two directions is normal to both lines; a near-zero length
			// means the lines are parallel.
			Vector3D normal = VectorCrossProduct(direction1, direction2);
			Vector3D startOffset = GetVector(line1.StartPoint.Element as Point3D, line2.StartPoint.Element as Point3D);
			double normalLength = VectorMagnitude(normal);
			// Parallel or collinear segments have no unique crossing, so only a shared end point
			// is accepted.
			if (normalLength.IsZero(1E-09))
			{
				return GetIntersectionCollinear(line1, line2);
			}
			// Projecting the start offset onto the unit normal gives the shortest distance between
			// the two infinite lines; they meet only if it is under 0.001.
			double projection = VectorDotProduct(normal, startOffset);
			double distance = 0.0;
			if (!normalLength.IsZero(1E-09))
			{
				distance = projection / normalLength;
			}
			if (distance.IsZero(0.001))
			{
				// |d2 × offset| / |d1 × d2| is the parameter along line1, with 0 at its start and
				// 1 at its end. Example: line1 (0,0,0)-(4,0,0), line2 (2,-1,0)-(2,1,0):
				// d1=(4,0,0), d2=(0,2,0), normal (0,0,8), offset (2,-1,0), d2×offset=(0,0,-4), so
				// 4/8=0.5, giving (2,0,0).
				double crossLength = VectorMagnitude(VectorCrossProduct(direction2, startOffset));
				double position = 0.0;
				if (!normalLength.IsZero(1E-09))
				{
					position = crossLength / normalLength;
				}
				Point3D intersection = new Point3D();
				intersection.X = (line1.StartPoint.Element as Point3D).X + position * direction1.X;
				intersection.Y = (line1.StartPoint.Element as Point3D).Y + position * direction1.Y;
				intersection.Z = (line1.StartPoint.Element as Point3D).Z + position * direction1.Z;
				// The infinite lines may cross outside the segments, so the point is kept only if
				// it lies on both.
				if (IsPointOnLine(line1, intersection) && IsPointOnLine(line2, intersection))
				{
					return intersection;
				}
			}
			ideaLogger.LogInformation(Resources.Localization.SMTLog015, null);
			return null;
		}
		
		/// <summary>
		/// End points are compared by reference Id in a fixed order, and the first shared end is
		/// returned. Overlapping collinear segments with no common end give null.
		/// </summary>
		private static Point3D GetIntersectionCollinear(LineSegment3D line1, LineSegment3D line2)
		{
			if (line1.StartPoint.Id == line2.StartPoint.Id)
			{
				return line1.StartPoint.Element as Point3D;
			}
			if (line1.StartPoint.Id == line2.EndPoint.Id)
			{
				return line1.StartPoint.Element as Point3D;
			}
			if (line1.EndPoint.Id == line2.StartPoint.Id)
			{
				return line1.EndPoint.Element as Point3D;
			}
			if (line1.EndPoint.Id == line2.EndPoint.Id)
			{
				return line1.EndPoint.Element as Point3D;
			}
			ideaLogger.LogInformation(Resources.Localization.SMTLog016, null);
			return null;
		}
		
		/// <summary>
		/// The clone runs from the point to the old end, and the original is cut back to run from
		/// its start to the point. The original keeps its id and place in the member. A point
		/// already at either end causes no change.
		/// </summary>
		private static void DevideElement(OpenModel openStructModel, Member1D member, Element1D element, Point3D point, CrossSectionComponent middleCSS = null)
		{
			if ((element.Segment.Element as LineSegment3D).StartPoint.Element == point || (element.Segment.Element as LineSegment3D).EndPoint.Element == point)
			{
				return;
			}
			Element1D element1D = CloneElement1D(element);

			(element1D.Segment.Element as LineSegment3D).StartPoint = new ReferenceElement(point);
			(element.Segment.Element as LineSegment3D).EndPoint = new ReferenceElement(point);
			if (middleCSS != null)
			{
				element.CrossSectionEnd = new ReferenceElement(middleCSS);
				element1D.CrossSectionBegin = new ReferenceElement(middleCSS);
			}
			(element1D.Segment.Element as LineSegment3D).Id = openStructModel.GetMaxId(element1D.Segment.Element) + 1;
			openStructModel.AddObject(element1D.Segment.Element);
			element1D.Id = openStructModel.GetMaxId(element1D) + 1;
			openStructModel.AddObject(element1D);
			// The clone is inserted right after the original element, located by Id, keeping the
			// member's elements ordered from start to end.
			ReferenceElement referenceElement = member.Elements1D.FirstOrDefault((ReferenceElement e) => e.Element.Id == element.Id);
			int index = member.Elements1D.IndexOf(referenceElement);
			member.Elements1D.Insert(index + 1, new ReferenceElement(element1D));
		}
		
		/// <summary>
		/// Requires equal component counts, otherwise it logs and returns null. Each component pair
		/// at the same index must have equal outline segment counts, otherwise that component is
		/// logged and left out. Material comes from the start section; outline points are
		/// interpolated by relPos.
		/// </summary>
		private static CrossSectionComponent CreateCssAtPosition(double relPos, CrossSectionComponent crossSectionStart, CrossSectionComponent crossSectionEnd)
		{
			CrossSectionComponent crossSectionComponent = new CrossSectionComponent();
			if (crossSectionStart.Components.Count == crossSectionEnd.Components.Count)
			{
				for (int i = 0; i < crossSectionStart.Components.Count; i++)
				{
					PolyLine2D startOutline = crossSectionStart.Components[i].Geometry.Outline;
					PolyLine2D endOutline = crossSectionEnd.Components[i].Geometry.Outline;
					if (startOutline.Segments.Count == endOutline.Segments.Count)
					{
						CssComponent cssComponent = new CssComponent();
						cssComponent.Material = crossSectionStart.Components[i].Material;
						Region2D newContent = new Region2D();
						PolyLine2D polyLine2D = new PolyLine2D();
						polyLine2D.StartPoint = new Point2D();
						polyLine2D.StartPoint.X = GetPointPosition(relPos, startOutline.StartPoint.X, endOutline.StartPoint.X);
						polyLine2D.StartPoint.Y = GetPointPosition(relPos, startOutline.StartPoint.Y, endOutline.StartPoint.Y);
						for (int j = 0; j < startOutline.Segments.Count; j++)
						{
							LineSegment2D lineSegment2D = new LineSegment2D();
							lineSegment2D.EndPoint = new Point2D();
							lineSegment2D.EndPoint.X = GetPointPosition(relPos, startOutline.Segments[j].EndPoint.X, endOutline.Segments[j].EndPoint.X);
							lineSegment2D.EndPoint.Y = GetPointPosition(relPos, startOutline.Segments[j].EndPoint.Y, endOutline.Segments[j].EndPoint.Y);
							polyLine2D.Segments.Add(lineSegment2D);
						}
						newContent.Outline = polyLine2D;
						cssComponent.Geometry = newContent;
						crossSectionComponent.Components.Add(cssComponent);
					}
					else
					{
						ideaLogger.LogInformation(Resources.Localization.SMTLog017, null);
					}
				}
				return crossSectionComponent;
			}
			ideaLogger.LogInformation(Resources.Localization.SMTLog018, null);
			return null;
		}
		
		/// <summary>
		/// Linear interpolation: relPos 0 gives pos1 and 1 gives pos2; e.g. relPos 0.4, pos1 10,
		/// pos2 20 gives 10 - (-10)(0.4) = 14.
		/// </summary>
		private static double GetPointPosition(double relPos, double pos1, double pos2)
		{
			return pos1 - (pos1 - pos2) * relPos;
		}
		
		/// <summary>
		/// Copies a straight element into a new segment object with the same end points and
		/// coordinate system, plus the same cross-section references, eccentricities and rotation.
		/// Ids are left for the caller to assign. An arc element is logged and yields null.
		/// </summary>
		private static Element1D CloneElement1D(Element1D element)
		{
			Element1D element1D = new Element1D();
			if (element.Segment.Element is ArcSegment3D)
			{
				ideaLogger.LogInformation(Resources.Localization.SMTLog019, null);
				return null;
			}
			LineSegment3D sourceSegment = element.Segment.Element as LineSegment3D;
			LineSegment3D cloneSegment = new LineSegment3D();
			cloneSegment.StartPoint = new ReferenceElement(sourceSegment.StartPoint.Element as Point3D);
			cloneSegment.EndPoint = new ReferenceElement(sourceSegment.EndPoint.Element as Point3D);
			cloneSegment.LocalCoordinateSystem = sourceSegment.LocalCoordinateSystem;
			element1D.Segment = new ReferenceElement(cloneSegment);
			element1D.CrossSectionBegin = new ReferenceElement(element.CrossSectionBegin.Element as CrossSection);
			element1D.CrossSectionEnd = new ReferenceElement(element.CrossSectionEnd.Element as CrossSection);
			element1D.EccentricityBeginX = element.EccentricityBeginX;
			element1D.EccentricityBeginY = element.EccentricityBeginY;
			element1D.EccentricityBeginZ = element.EccentricityBeginZ;
			element1D.EccentricityEndX = element.EccentricityEndX;
			element1D.EccentricityEndY = element.EccentricityEndY;
			element1D.EccentricityEndZ = element.EccentricityEndZ;
			element1D.RotationRx = element.RotationRx;
			element1D.Name = element.Name + Resources.Localization.SMTLog020;
			return element1D;
		}

		/// <summary>
		/// The vector points from StartPoint to EndPoint; callers that need only a length may pass
		/// the points in either order.
		/// </summary>
		private static Vector3D GetVector(Point3D StartPoint, Point3D EndPoint)
		{
			Vector3D vector = new Vector3D();
			vector.X = EndPoint.X - StartPoint.X;
			vector.Y = EndPoint.Y - StartPoint.Y;
			vector.Z = EndPoint.Z - StartPoint.Z;
			return vector;
		}

		private static Vector3D GetVector(LineSegment3D LineSegment)
		{
			Vector3D vector = new Vector3D();
			vector.X = (LineSegment.EndPoint.Element as Point3D).X - (LineSegment.StartPoint.Element as Point3D).X;
			vector.Y = (LineSegment.EndPoint.Element as Point3D).Y - (LineSegment.StartPoint.Element as Point3D).Y;
			vector.Z = (LineSegment.EndPoint.Element as Point3D).Z - (LineSegment.StartPoint.Element as Point3D).Z;
			return vector;
		}

		private static Vector3D VectorCrossProduct(Vector3D Vector1, Vector3D Vector2)
		{
			Vector3D product = new Vector3D();
			product.X = Vector1.Y * Vector2.Z - Vector1.Z * Vector2.Y;
			product.Y = Vector1.Z * Vector2.X - Vector1.X * Vector2.Z;
			product.Z = Vector1.X * Vector2.Y - Vector1.Y * Vector2.X;
			return product;
		}

		private static double VectorMagnitude(Vector3D Vec)
		{
			return Math.Sqrt(Vec.X * Vec.X + Vec.Y * Vec.Y + Vec.Z * Vec.Z);
		}

		private static double VectorDotProduct(Vector3D Vector1, Vector3D Vector2)
		{
			return Vector1.X * Vector2.X + Vector1.Y * Vector2.Y + Vector1.Z * Vector2.Z;
		}

		/// <summary>
		/// Compares each member with the next by end point references and records whether each
		/// should be reversed. The first member's flag is set only at i = 0. Example: M0 A→B and M1
		/// C→B share their ends, so M0 keeps its direction, M1 is flagged and becomes B→C. Pairs
		/// with no shared end point add nothing.
		/// </summary>
		public static void SortBeams(OpenModel openModel, OpenModelResult openModelR)
		{
			if (openModel.Member1D.Any())
			{
				if (openModel.Member1D.Count > 1)
				{
					Dictionary<int, bool> reverseById = new Dictionary<int, bool>();
					for (int i = 0; i < openModel.Member1D.Count - 1; i++)
					{
						Point3D memberStart = ((openModel.Member1D[i].Elements1D.FirstOrDefault().Element as Element1D).Segment.Element as Segment3D).StartPoint.Element as Point3D;
						Point3D memberEnd = ((openModel.Member1D[i].Elements1D.LastOrDefault().Element as Element1D).Segment.Element as Segment3D).EndPoint.Element as Point3D;
						Point3D nextStart = ((openModel.Member1D[i + 1].Elements1D.FirstOrDefault().Element as Element1D).Segment.Element as Segment3D).StartPoint.Element as Point3D;
						Point3D nextEnd = ((openModel.Member1D[i + 1].Elements1D.LastOrDefault().Element as Element1D).Segment.Element as Segment3D).EndPoint.Element as Point3D;
						if (memberEnd == nextStart)
						{
							if (i == 0)
							{
								reverseById.Add(openModel.Member1D[i].Id, value: false);
							}
							reverseById.Add(openModel.Member1D[i + 1].Id, value: false);
						}
						else if (memberEnd == nextEnd)
						{
							if (i == 0)
							{
								reverseById.Add(openModel.Member1D[i].Id, value: false);
							}
							reverseById.Add(openModel.Member1D[i + 1].Id, value: true);
						}
						else if (memberStart == nextStart)
						{
							if (i == 0)
							{
								reverseById.Add(openModel.Member1D[i].Id, value: true);
							}
							reverseById.Add(openModel.Member1D[i + 1].Id, value: false);
						}
						else if (memberStart == nextEnd)
						{
							if (i == 0)
							{
								reverseById.Add(openModel.Member1D[i].Id, value: true);
							}
							reverseById.Add(openModel.Member1D[i + 1].Id, value: true);
						}
					}
					foreach (KeyValuePair<int, bool> entry in reverseById)
					{
						// Members flagged false already run the chain's way and are left alone.
						if (!entry.Value)
							continue;
                        Member1D member = openModel.Member1D.FirstOrDefault((Member1D m) => m.Id == entry.Key);
						// Only single-element members are reversed; members with several elements
						// are logged and left as they are.
						if (member.Elements1D.Count != 1)
						{
							ideaLogger.LogInformation(Resources.Localization.SMTLog021, null);
							continue;
						}
						// Section positions on this member's results are mirrored, e.g. 0.3
						// becomes 0.7, so each result stays at the same physical place after the
						// ends swap.
						if (openModelR != null)
						{
							if (openModelR.ResultOnMembers.Any())
							{
								foreach (ReferenceElement elementRef in member.Elements1D)
								{
									foreach (ResultOnMembers resultOnMembers in openModelR.ResultOnMembers)
									{
										ResultOnMember r = resultOnMembers.Members.FirstOrDefault((ResultOnMember x) => x.Member.Id == elementRef.Id);
										if (r != null)
										{
											foreach (ResultBase cr in r.Results)
											{
												(cr as ResultOnSection).Position = 1.0 - (cr as ResultOnSection).Position;
											}
										}
									}
								}
							}
						}
						// Swaps end points, begin and end cross-sections, and begin and end
						// eccentricities, so the element describes the same beam from the other
						// end. RotationRx is left unchanged.
						Element1D element1D = member.Elements1D.FirstOrDefault().Element as Element1D;
						Segment3D segment3D = element1D.Segment.Element as Segment3D;
						Point3D temp1 = segment3D.StartPoint.Element as Point3D;
						Point3D temp2 = segment3D.EndPoint.Element as Point3D;
						CrossSection temp3 = element1D.CrossSectionBegin.Element as CrossSection;
						CrossSection temp4 = element1D.CrossSectionEnd.Element as CrossSection;
						double temp5 = element1D.EccentricityBeginX;
						double temp6 = element1D.EccentricityBeginY;
						double temp7 = element1D.EccentricityBeginZ;
						double temp8 = element1D.EccentricityEndX;
						double temp9 = element1D.EccentricityEndY;
						double temp10 = element1D.EccentricityEndZ;
						segment3D.StartPoint = new ReferenceElement(temp2);
						segment3D.EndPoint = new ReferenceElement(temp1);
						element1D.CrossSectionBegin = new ReferenceElement(temp4);
						element1D.CrossSectionEnd = new ReferenceElement(temp3);
						element1D.EccentricityBeginX = temp8;
						element1D.EccentricityBeginY = temp9;
						element1D.EccentricityBeginZ = temp10;
						element1D.EccentricityEndX = temp5;
						element1D.EccentricityEndY = temp6;
						element1D.EccentricityEndZ = temp7;
					}
				}
			}
		}
	}
}
