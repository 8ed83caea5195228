/*
 * Builds, filters and evaluates integration points for a reinforcement embedment calculation,
 * grouped first by segment (corner) index and then by point id. Points are created from the
 * stirrup's connected bars and mapped to global coordinates. They are then pruned against the
 * connected locations and clipped against a reinforcement segment rectangle, which records
 * overlapping bar areas and lowers weights. Finally they are reduced either to a weighted volume
 * sum or to one bounding outline per segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using SyneLin.DRDesign;
using Point3D = CI.Geometry3D.Point3D;
using MediaPoint3D = System.Windows.Media.Media3D.Point3D;
using MediaVector3D = System.Windows.Media.Media3D.Vector3D;
namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class ReinforcementEmbedmentDataProcessor
	{
		/// <summary>
		/// Each bar's relative X and Y, scaled by the member width, become local Y and Z with local
		/// X at zero, so all points lie in the cross-section plane at the member start. Points are
		/// keyed by Item4, so a duplicate Item4 makes Add throw.
		/// </summary>
		private IDictionary<int, IntegrationPoint> GenerateIntegrationPoints(IPoint3D memberStart, IPoint3D memberNormal, double integrationPointsDist, double memberWidth, double memberLength, int memberId)
		{
			Dictionary<int, IntegrationPoint> integrationPoints = new Dictionary<int, IntegrationPoint>();
			Matrix44 matrix = AMGeometryHelpers.CreateCoordinateSystemTransformationMatrix(memberStart, memberNormal);
			foreach (Tuple<IPoint3D, int, int, int, int, int> connectedBar in Stirrup.ConnectedBars)
			{
				Point3D localOffset = new Point3D(0.0, connectedBar.Item1.X * memberWidth, connectedBar.Item1.Y * memberWidth);
				IPoint3D globalLocation = matrix.Transform(localOffset);
				IntegrationPoint integrationPoint = Stirrup.AddWallIntegrationPoint(localOffset, globalLocation, memberLength, integrationPointsDist, memberWidth, connectedBar.Item2, connectedBar.Item3, connectedBar.Item4, connectedBar.Item5, connectedBar.Item6);
				integrationPoints.Add(connectedBar.Item4, integrationPoint);
			}
			// Point 1 gets zero weight, so it adds nothing to CalculateTotalMoment. This line
			// throws if no connected bar has Item4 equal to 1.
			integrationPoints[1].Weight = 0.0;
			return integrationPoints;
		}

		/// <summary>
		/// A point away from every connected location is dropped if it is non-central
		/// (CentralPointId not 0). If it is central, the whole segment is emptied.
		/// </summary>
		private void PruneIntegrationPoints(IDictionary<int, IDictionary<int, IntegrationPoint>> memberCornersData, bool isStartInStirrup)
		{
			foreach (KeyValuePair<int, IDictionary<int, IntegrationPoint>> corner in memberCornersData)
			{
				// Removals are collected and applied after the loop, because removing from a
				// dictionary while enumerating it would throw.
				List<int> removedIds = new List<int>();
				foreach (KeyValuePair<int, IntegrationPoint> pointEntry in corner.Value)
				{
					if (!ConnectedPoints.Contains(pointEntry.Value.Location))
					{
						if (pointEntry.Value.CentralPointId != 0)
						{
							removedIds.Add(pointEntry.Key);
							continue;
						}
						corner.Value.Clear();
						// The break leaves the enumeration right after Clear, before the changed
						// dictionary is read again.
						break;
					}
					if (isStartInStirrup)
					{
						// Only ids below 100 mark their referenced secondary points, and only when
						// those points are still in the same segment.
						if (pointEntry.Value.CentralPointId < 100 && corner.Value.TryGetValue(pointEntry.Value.SecCPointStart, out var secondaryStart))
						{
							secondaryStart.IsSelected = true;
						}
						if (pointEntry.Value.EndCentralPointId < 100 && corner.Value.TryGetValue(pointEntry.Value.SecCPointEnd, out var secondaryEnd))
						{
							secondaryEnd.IsEndSelected = true;
						}
					}
				}
				foreach (int removedId in removedIds)
				{
					corner.Value.Remove(removedId);
				}
			}
		}

		/// <summary>
		/// The rectangle is centred on the outline centre, with half its start-end width and half
		/// its length. The first point of each segment is always tested with the stirrup flag
		/// false. Every other point uses isInitialNoteInStirrup.
		/// </summary>
		private void ClipPointsToSegment(IDictionary<int, IDictionary<int, IntegrationPoint>> memberCornersData, ReinfSegment outline, bool isInitialNoteInStirrup, double memberWidth)
		{
			double dist = outline.GetStartEndWidth() / 2.0;
			double dist2 = outline.GetStartEndLength() / 2.0;
			MediaPoint3D pointCenter = Core.MathMethods.Point3DD(outline.GetCenterPoint());
			MediaVector3D vectDir = Core.MathMethods.Point3DD(outline.GetVectDir()) - pointCenter;
			bool flag = true;
			foreach (IDictionary<int, IntegrationPoint> cornerPoints in memberCornersData.Values)
			{
				MediaPoint3D location = new MediaPoint3D();
				foreach (IntegrationPoint integrationPoint in cornerPoints.Values)
				{
					if (flag)
					{
						flag = false;
						bool isPointWithTolerance = false;
						if (IfVPointInsideRectangleInSpaceEpsilon(Core.MathMethods.Point3DD(integrationPoint.Location), pointCenter, vectDir, dist, dist2, false, ref isPointWithTolerance, ref location, 1E-06))
						{
							// A hit records the area memberWidth squared; for example, a width of
							// 0.02 records 0.0004. A hit inside the tolerance band also lowers the
							// weight by that amount, never below zero.
							integrationPoint.Reinforcements.Add(memberWidth * memberWidth);
							if (isPointWithTolerance)
							{
								integrationPoint.Weight = Math.Max(0.0, integrationPoint.Weight - memberWidth * memberWidth);
							}
						}
					}
					else
					{
						bool isPointWithTolerance2 = false;
						if (IfVPointInsideRectangleInSpaceEpsilon(Core.MathMethods.Point3DD(integrationPoint.Location), pointCenter, vectDir, dist, dist2, isInitialNoteInStirrup, ref isPointWithTolerance2, ref location, 1E-06))
						{
							integrationPoint.Reinforcements.Add(memberWidth * memberWidth);
							if (isPointWithTolerance2)
							{
								integrationPoint.Weight = Math.Max(0.0, integrationPoint.Weight - memberWidth * memberWidth);
							}
						}
					}
				}
				// Resetting here makes the first point of the next segment take the special branch
				// again.
				flag = true;
			}
		}

		private double CalculateTotalMoment(IDictionary<int, IDictionary<int, IntegrationPoint>> memberCornersData)
		{
			if (memberCornersData.Count == 0)
			{
				return 0.0;
			}
			double totalMoment = 0.0;
			foreach (IDictionary<int, IntegrationPoint> cornerPoints in memberCornersData.Values)
			{
				foreach (IntegrationPoint integrationPoint in cornerPoints.Values)
				{
					double shareSum = integrationPoint.Reinforcements.Sum();
					double remainingVolume = 0.0;
					remainingVolume = integrationPoint.Area * integrationPoint.Length;
					for (int i = 0; i < integrationPoint.Reinforcements.Count; i++)
					{
						double area = integrationPoint.Reinforcements[i];
						// Each recorded area removes its share area/(sum+1) of the point volume.
						// With areas [1, 1], each removes 1/3, so 1/3 of Area*Length remains
						// before weighting.
						remainingVolume -= area / (shareSum + 1.0) * (integrationPoint.Area * integrationPoint.Length);
					}
					totalMoment += remainingVolume * integrationPoint.Weight;
				}
			}
			return totalMoment;
		}

		private IDictionary<double, EmbedmentOutline> BuildEmbedmentOutlines(IDictionary<int, IDictionary<int, IntegrationPoint>> memberCornersData, double outlineWidth)
		{
			if (memberCornersData.Count == 0)
			{
				return null;
			}
			Dictionary<double, EmbedmentOutline> outlines = new Dictionary<double, EmbedmentOutline>();
			// Segment i is keyed at its midpoint fraction. For example, with 4 segments, i = 1
			// gives (1+0.5)/4 = 0.375.
			double segmentFraction = 1.0 / (double)ReinfInstance.EmbedCalcSegmentsCount;
			for (int i = 0; i < memberCornersData.Count; i++)
			{
				// This indexing assumes segment keys run from 0 to Count-1.
				IDictionary<int, IntegrationPoint> segmentPoints = memberCornersData[i];
				double key = ((double)i + 0.5) * segmentFraction;
				double leftTop = 0.0;
				double leftBottom = 0.0;
				double rightTop = 0.0;
				double rightBottom = 0.0;
				if (segmentPoints.Values.Count > 0)
				{
					// Point 1's area is treated as a circle. Its radius sqrt(Area/π) widens the Y
					// and Z extremes, and an empty segment yields an all-zero outline.
					double val = Math.Sqrt(segmentPoints[1].Area / Math.PI);
					leftTop = segmentPoints.Max((KeyValuePair<int, IntegrationPoint> x) => x.Value.Location.Y) + val;
					leftBottom = segmentPoints.Min((KeyValuePair<int, IntegrationPoint> x) => x.Value.Location.Y) - val;
					rightTop = segmentPoints.Max((KeyValuePair<int, IntegrationPoint> x) => x.Value.Location.Z) + val;
					rightBottom = segmentPoints.Min((KeyValuePair<int, IntegrationPoint> x) => x.Value.Location.Z) - val;
				}
				outlines.Add(key, new EmbedmentOutline(leftTop, leftBottom, rightTop, rightBottom, outlineWidth));
			}
			return outlines;
		}
	}
}
