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
		private IDictionary<int, IntegrationPoint> GenerateIntegrationPoints(IPoint3D memberStart, IPoint3D memberNormal, double integrationPointsDist, double memberWidth, double memberLength, int memberId)
		{
			Dictionary<int, IntegrationPoint> dictionary = new Dictionary<int, IntegrationPoint>();
			Matrix44 matrix = AMGeometryHelpers.CreateCoordinateSystemTransformationMatrix(memberStart, memberNormal);
			foreach (Tuple<IPoint3D, int, int, int, int, int> current in Stirrup.ConnectedBars)
			{
				// Bar offsets are scaled by member width in the local section plane; X along the
				// member stays zero.
				Point3D point3D = new Point3D(0.0, current.Item1.X * memberWidth, current.Item1.Y * memberWidth);
				IPoint3D point3D2 = matrix.Transform(point3D);
				IntegrationPoint value = Stirrup.AddWallIntegrationPoint(point3D, point3D2, memberLength, integrationPointsDist, memberWidth, current.Item2, current.Item3, current.Item4, current.Item5, current.Item6);
				// Keys come from Item4 and must be unique among connected bars, or Add throws.
				dictionary.Add(current.Item4, value);
			}
			// Key 1 must exist here; its weight is zeroed so it adds nothing to the total moment.
			dictionary[1].Weight = 0.0;
			return dictionary;
		}

		private void PruneIntegrationPoints(IDictionary<int, IDictionary<int, IntegrationPoint>> memberCornersData, bool isStartInStirrup)
		{
			foreach (KeyValuePair<int, IDictionary<int, IntegrationPoint>> item in memberCornersData)
			{
				List<int> list = new List<int>();
				foreach (KeyValuePair<int, IntegrationPoint> item2 in item.Value)
				{
					if (!ConnectedPoints.Contains(item2.Value.Location))
					{
						if (item2.Value.CentralPointId != 0)
						{
							list.Add(item2.Key);
							continue;
						}
						// A missing point with CentralPointId 0 empties the whole corner set; for
						// other points only that point is queued for removal.
						item.Value.Clear();
						break;
					}
					if (isStartInStirrup)
					{
						// Ids of 100 and above are skipped and never mark their secondary start or
						// end point.
						if (item2.Value.CentralPointId < 100 && item.Value.TryGetValue(item2.Value.SecCPointStart, out var value))
						{
							value.IsSelected = true;
						}
						if (item2.Value.EndCentralPointId < 100 && item.Value.TryGetValue(item2.Value.SecCPointEnd, out var value2))
						{
							value2.IsEndSelected = true;
						}
					}
				}
				// Removal waits until after the loop because changing a dictionary while
				// enumerating it throws.
				foreach (int item3 in list)
				{
					item.Value.Remove(item3);
				}
			}
		}

		private void ClipPointsToSegment(IDictionary<int, IDictionary<int, IntegrationPoint>> memberCornersData, ReinfSegment outline, bool isInitialNoteInStirrup, double memberWidth)
		{
			double dist = outline.GetStartEndWidth() / 2.0;
			double dist2 = outline.GetStartEndLength() / 2.0;
			MediaPoint3D pointCenter = Core.MathMethods.Point3DD(outline.GetCenterPoint());
			MediaVector3D vectDir = Core.MathMethods.Point3DD(outline.GetVectDir()) - pointCenter;
			bool flag = true;
			foreach (IDictionary<int, IntegrationPoint> item in memberCornersData.Values)
			{
				MediaPoint3D location = new MediaPoint3D();
				foreach (IntegrationPoint item2 in item.Values)
				{
					// Only the first point of each corner set is tested without the stirrup-start
					// flag; the flag resets after every set.
					if (flag)
					{
						flag = false;
						bool isPointWithTolerance = false;
						if (IfVPointInsideRectangleInSpaceEpsilon(Core.MathMethods.Point3DD(item2.Location), pointCenter, vectDir, dist, dist2, false, ref isPointWithTolerance, ref location, 1E-06))
						{
							item2.Reinforcements.Add(memberWidth * memberWidth);
							if (isPointWithTolerance)
							{
								// A point that only falls within tolerance has its weight cut by
								// the bar area, floored at zero so it never goes negative.
								item2.Weight = Math.Max(0.0, item2.Weight - memberWidth * memberWidth);
							}
						}
					}
					else
					{
						bool isPointWithTolerance2 = false;
						if (IfVPointInsideRectangleInSpaceEpsilon(Core.MathMethods.Point3DD(item2.Location), pointCenter, vectDir, dist, dist2, isInitialNoteInStirrup, ref isPointWithTolerance2, ref location, 1E-06))
						{
							item2.Reinforcements.Add(memberWidth * memberWidth);
							if (isPointWithTolerance2)
							{
								item2.Weight = Math.Max(0.0, item2.Weight - memberWidth * memberWidth);
							}
						}
					}
				}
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
			foreach (IDictionary<int, IntegrationPoint> item in memberCornersData.Values)
			{
				foreach (IntegrationPoint item2 in item.Values)
				{
					double shareSum = item2.Reinforcements.Sum();
					double remainingVolume = 0.0;
					remainingVolume = item2.Area * item2.Length;
					for (int i = 0; i < item2.Reinforcements.Count; i++)
					{
						double area = item2.Reinforcements[i];
						// Each bar removes its share area/(sum of shares + 1) of the point's
						// volume, so even fully covered points keep some volume. Example: one bar
						// of area 4 takes 4/5 and leaves 1/5 of Area*Length.
						remainingVolume -= area / (shareSum + 1.0) * (item2.Area * item2.Length);
					}
					totalMoment += remainingVolume * item2.Weight;
				}
			}
			return totalMoment;
		}

		private IDictionary<double, EmbedmentOutline> BuildEmbedmentOutlines(IDictionary<int, IDictionary<int, IntegrationPoint>> memberCornersData, double outlineWidth)
		{
			if (memberCornersData.Count == 0)
			{
				// Callers must handle null when there is no corner data.
				return null;
			}
			Dictionary<double, EmbedmentOutline> dictionary = new Dictionary<double, EmbedmentOutline>();
			double num = 1.0 / (double)ReinfInstance.EmbedCalcSegmentsCount;
			for (int i = 0; i < memberCornersData.Count; i++)
			{
				// Indexes by position, so corner keys must run from 0 to Count-1.
				IDictionary<int, IntegrationPoint> dictionary2 = memberCornersData[i];
				// Keys are segment midpoints as fractions of length. With 4 segments they are
				// 0.125, 0.375, 0.625 and 0.875.
				double key = ((double)i + 0.5) * num;
				double leftTop = 0.0;
				double leftBottom = 0.0;
				double rightTop = 0.0;
				double rightBottom = 0.0;
				// Empty segments still get an outline, with all bounds zero.
				if (dictionary2.Values.Count > 0)
				{
					// Bounds grow by the radius of a circle with point 1's area; key 1 must be
					// present in every non-empty set.
					double val = Math.Sqrt(dictionary2[1].Area / Math.PI);
					leftTop = dictionary2.Max((KeyValuePair<int, IntegrationPoint> x) => x.Value.Location.Y) + val;
					leftBottom = dictionary2.Min((KeyValuePair<int, IntegrationPoint> x) => x.Value.Location.Y) - val;
					rightTop = dictionary2.Max((KeyValuePair<int, IntegrationPoint> x) => x.Value.Location.Z) + val;
					rightBottom = dictionary2.Min((KeyValuePair<int, IntegrationPoint> x) => x.Value.Location.Z) - val;
				}
				dictionary.Add(key, new EmbedmentOutline(leftTop, leftBottom, rightTop, rightBottom, outlineWidth));
			}
			return dictionary;
		}
	}
}
