using GALVENO;
using CI.Geometry3D;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media.Media3D;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator;

public partial class ReinforcementEmbedmentDataProcessor
{
	private void FilterIntegrationPointGroups(IDictionary<int, IDictionary<int, IntegrationPoint>> pairs)
	{
		foreach (IDictionary<int, IntegrationPoint> value in pairs.Values)
		{
			ICollection<IntegrationPoint> collection = value.Values;
			List<IntegrationPoint> source = collection.Where((IntegrationPoint x) => x.P < 0.0).ToList();
			if (source.Count > 0 && IsAverageWithinTolerance(source))
			{
				foreach (IntegrationPoint item in source)
				{
					value.Remove(item.EnterPoint);
				}
			}
			// Each pass re-reads value.Values, so it sees only the points that earlier passes
			// left.
			List<IntegrationPoint> list = value.Values.Where((IntegrationPoint x) => x.Ry == 0.0).ToList();
			if (list.Count > 0 && IsAverageWithinTolerance(list))
			{
				foreach (IntegrationPoint item2 in list)
				{
					value.Remove(item2.EnterPoint);
				}
			}
			List<IntegrationPoint> list2 = value.Values.Where((IntegrationPoint x) => x.Rz == 0.0).ToList();
			if (list2.Count > 0 && IsAverageWithinTolerance(list2))
			{
				foreach (IntegrationPoint item3 in list2)
				{
					value.Remove(item3.EnterPoint);
				}
			}
			List<IntegrationPoint> list3 = value.Values.Where((IntegrationPoint x) => x.P > 0.0).ToList();
			if (list3.Count <= 0 || !IsAverageWithinTolerance(list3))
			{
				continue;
			}
			foreach (IntegrationPoint item4 in list3)
			{
				value.Remove(item4.EnterPoint);
			}
		}
	}

	private bool IsAverageWithinTolerance(IList<IntegrationPoint> item)
	{
		double meanSum = 0.0;
		for (int i = 0; i < item.Count; i++)
		{
			// A point with an empty VecReal adds nothing to the sum but still counts in the
			// divisor.
			int count = item[i].VecReal.Count;
			double shareSum = item[i].VecReal.Sum();
			if (count > 0)
			{
				meanSum += shareSum / (double)count;
			}
		}
		// The floor of 1.0 means this can only hold when EmbedmentFactor is above 1. For example,
		// with factor 1.5 and point means 0.4 and 1.2, the average is 0.8, it is raised to 1.0,
		// and 1.0 < 1.5 gives true.
		if (Math.Max(meanSum / (double)item.Count, 1.0).Less(Parameters.EmbedmentFactor, 1E-10))
		{
			return !Parameters.EmbedmentFactor.IsRoughlyEqual(0.0, 1E-09);
		}
		return false;
	}

	private void ApplyPointWeights(IList<IntegrationPoint> item)
	{
		foreach (IntegrationPoint item2 in item)
		{
			item2.Rz = item2.Ry * Parameters.EmbedmentFactor;
		}
	}

	private bool TryFindPlaneIntersection(Point3D origin, Point3D end, Vector3D normal, double length, double areaPerimeter, bool startInCs, ref bool checkLast, ref Point3D intersection, double precistion = 1E-06)
	{
		// Cleared first so that every false return leaves it false.
		checkLast = false;
		if (!startInCs)
		{
			Plane3D plane3D = new Plane3D(origin, normal);
			intersection = plane3D.ProjectPoint(end, normal);
		}
		double distanceToOrigin = (origin - intersection).Length;
		if (distanceToOrigin.Greater(length, precistion))
		{
			return false;
		}
		// The two distances sum to the normal's length only when the intersection lies between end
		// and end + normal.
		double sideSum = (end - intersection).Length + (end + normal - intersection).Length;
		if (!normal.Length.IsRoughlyEqual(sideSum, precistion))
		{
			return false;
		}
		if (distanceToOrigin.Less(areaPerimeter, precistion))
		{
			checkLast = true;
		}
		return true;
	}

	private void UpdateReinforcementFactors(bool startDirection)
	{
		ResetReinforcementElements();
		CalculateSegmentEmbedmentRatios(startDirection);
		ProcessSegments(startDirection);
	}

	private void ResetReinforcementElements()
	{
		ST_CreatorEquations.Reals.ForEach(delegate(RealReinforcementElement real)
		{
			real.ExtremesIntegrationPoint.ForEach(RealReinforcementElement.SetNewOffsets);
		});
		// Runs only after every element's offsets have been set above.
		Parallel.ForEach(ST_CreatorEquations.Reals, AdjustSegmentEmbedment);
	}

	private void CalculateSegmentStresses(bool startDirection)
	{
		foreach (RealReinforcementElement real in ST_CreatorEquations.Reals)
		{
			IList<ReinfSegment> list = real.IntegrationPoints;
			foreach (ReinfSegment item2 in list.Where((ReinfSegment x) => x.P != 0.0))
			{
				int index = 0;
				double weightedFractions = 0.0;
				double weightSum = 0.0;
				Point3D origin = GetMidpoint(item2.StartPoint, item2.EndPoint);
				while (index < item2.VecReal.Count)
				{
					ReinfSegment item = item2.VecReal[index];
					Point3D p = GetMidpoint(item.StartPoint, item.EndPoint);
					double distance = (origin - p).Length;
					double perimeterWidth = (item2.Perimeter + item.Perimeter) * Parameters.PerimeterFactor / 2.0;
					double val = ComputeAngleTerm(distance, perimeterWidth);
					val *= Parameters.StressFactor;
					weightedFractions += val * (item.P / item.GetTotalP());
					weightSum += val;
					index++;
				}
				double ownFraction = item2.P / item2.GetTotalP();
				// Own fraction has weight 1 and each neighbour has weight val. P is overwritten in
				// place, so neighbours visited later read the updated values.
				double newP = (1.0 * ownFraction + weightedFractions) / (weightSum + 1.0) * item2.GetTotalP();
				item2.P = newP;
			}
		}
	}

	private void CalculateSegmentEmbedmentRatios(bool sd)
	{
		foreach (RealReinforcementElement real in ST_CreatorEquations.Reals)
		{
			IList<ReinfSegment> list = real.IntegrationPoints;
			foreach (ReinfSegment item in list.Where((ReinfSegment x) => x.P != 0.0))
			{
				// Enumerable.Max throws on an empty VecReal, so every segment with nonzero P needs
				// neighbours.
				double maxWeight = Math.Max(item.Weight, item.VecReal.Max((ReinfSegment x) => x.Weight));
				if (maxWeight.IsRoughlyEqual(0.0, 1E-09))
				{
					continue;
				}
				double fractionSum = 0.0;
				fractionSum += (sd ? (item.P_InCs_1MS / item.GetTotalP()) : (item.P / item.GetTotalP()));
				double normalisedWeightSum = item.Weight / maxWeight;
				int i = 0;
				while (i < item.VecReal.Count)
				{
					ReinfSegment neighbour = item.VecReal[i];
					fractionSum += (sd ? (neighbour.P_InCs_1MS / neighbour.GetTotalP()) : (neighbour.P / neighbour.GetTotalP()));
					normalisedWeightSum += neighbour.Weight / maxWeight;
					i++;
				}
				if (!normalisedWeightSum.IsRoughlyEqual(0.0, 1E-09))
				{
					// For example, weights 2 and 4 normalise to 0.5 and 1, and fractions 0.3 and
					// 0.6 give 0.9 / 1.5 * 0.5 = 0.3 of the total.
					double val = fractionSum / normalisedWeightSum * (item.Weight / maxWeight) * item.GetTotalP();
					item.P = val;
				}
			}
		}
	}

	private double CalculateSlope(double first, double second)
	{
		double larger = Math.Max(first, second);
		// When neither value is positive, the fixed divisor 0.006 is used.
		if (!larger.Greater(0.0, 1E-10))
		{
			larger = 0.006;
		}
		return Math.Abs(second - first) / larger;
	}
}
