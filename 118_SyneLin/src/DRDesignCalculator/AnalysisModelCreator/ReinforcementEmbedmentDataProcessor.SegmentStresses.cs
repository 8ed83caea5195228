/*
 * Adjusts loads on reinforcement integration points and segments using the tolerances in
 * Parameters and the element lists in ST_CreatorEquations.Reals. FilterIntegrationPointGroups
 * trims each group in four passes, and IsAverageWithinTolerance decides whether each pass removes
 * anything. UpdateReinforcementFactors resets the elements, redistributes segment loads and then
 * processes the segments, in that order. The redistribution methods rewrite each nonzero P as a
 * weighted blend of the fractions of GetTotalP held by the segment and by its VecReal neighbours,
 * scaled back by the segment's own total.
 */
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
	/// <summary>
	/// Runs four passes per group: negative P, zero Ry, zero Rz and positive P. Each pass removes
	/// all of its matching points or none of them. Removal uses each point's EnterPoint as the key.
	/// </summary>
	private void FilterIntegrationPointGroups(IDictionary<int, IDictionary<int, IntegrationPoint>> pairs)
	{
		foreach (IDictionary<int, IntegrationPoint> groupPoints in pairs.Values)
		{
			ICollection<IntegrationPoint> collection = groupPoints.Values;
			// ToList takes a snapshot, because removing entries while enumerating the live Values
			// collection would throw.
			List<IntegrationPoint> negativePoints = collection.Where((IntegrationPoint x) => x.P < 0.0).ToList();
			if (negativePoints.Count > 0 && IsAverageWithinTolerance(negativePoints))
			{
				foreach (IntegrationPoint negativePoint in negativePoints)
				{
					groupPoints.Remove(negativePoint.EnterPoint);
				}
			}
			// Each pass re-reads groupPoints.Values, so it sees only the points that earlier passes
			// left.
			List<IntegrationPoint> zeroRyPoints = groupPoints.Values.Where((IntegrationPoint x) => x.Ry == 0.0).ToList();
			if (zeroRyPoints.Count > 0 && IsAverageWithinTolerance(zeroRyPoints))
			{
				foreach (IntegrationPoint zeroRyPoint in zeroRyPoints)
				{
					groupPoints.Remove(zeroRyPoint.EnterPoint);
				}
			}
			List<IntegrationPoint> zeroRzPoints = groupPoints.Values.Where((IntegrationPoint x) => x.Rz == 0.0).ToList();
			if (zeroRzPoints.Count > 0 && IsAverageWithinTolerance(zeroRzPoints))
			{
				foreach (IntegrationPoint zeroRzPoint in zeroRzPoints)
				{
					groupPoints.Remove(zeroRzPoint.EnterPoint);
				}
			}
			// A positive-P point already removed by the Ry or Rz pass is not counted again here.
			List<IntegrationPoint> loadedPoints = groupPoints.Values.Where((IntegrationPoint x) => x.P > 0.0).ToList();
			if (loadedPoints.Count <= 0 || !IsAverageWithinTolerance(loadedPoints))
			{
				continue;
			}
			foreach (IntegrationPoint loadedPoint in loadedPoints)
			{
				groupPoints.Remove(loadedPoint.EnterPoint);
			}
		}
	}

	/// <summary>
	/// Returns true when EmbedmentFactor exceeds the average of the points' VecReal means, floored
	/// at 1. For example, means 0.4 and 2.0 average 1.2, so a factor of 1.5 gives true and a factor
	/// of 1.1 gives false.
	/// </summary>
	private bool IsAverageWithinTolerance(IList<IntegrationPoint> points)
	{
		double meanSum = 0.0;
		for (int i = 0; i < points.Count; i++)
		{
			int count = points[i].VecReal.Count;
			double shareSum = points[i].VecReal.Sum();
			// A point with an empty VecReal adds nothing to the sum but still counts in the
			// divisor. Callers pass only non-empty lists, which avoids dividing by zero.
			if (count > 0)
			{
				meanSum += shareSum / (double)count;
			}
		}
		if (Math.Max(meanSum / (double)points.Count, 1.0).Less(Parameters.EmbedmentFactor, 1E-10))
		{
			return !Parameters.EmbedmentFactor.IsRoughlyEqual(0.0, 1E-09);
		}
		return false;
	}

	private void ApplyPointWeights(IList<IntegrationPoint> points)
	{
		foreach (IntegrationPoint point in points)
		{
			// Overwrites Rz, discarding its old value; Ry 2 with factor 1.5 gives Rz 3.
			point.Rz = point.Ry * Parameters.EmbedmentFactor;
		}
	}

	private bool TryFindPlaneIntersection(Point3D origin, Point3D end, Vector3D normal, double length, double areaPerimeter, bool startInCs, ref bool checkLast, ref Point3D intersection, double precistion = 1E-06)
	{
		// Cleared first, so every false return leaves checkLast false.
		checkLast = false;
		// When startInCs is true, the intersection passed in by the caller is used without
		// projection.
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
		// The two distances add up to the normal's length only when the intersection lies on the
		// segment from end to end + normal.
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
		// The order matters, because each step reads the P values that the previous step wrote.
		ResetReinforcementElements();
		CalculateSegmentEmbedmentRatios(startDirection);
		ProcessSegments(startDirection);
	}

	private void ResetReinforcementElements()
	{
		// All offsets are reset before the parallel adjustment of the elements starts.
		ST_CreatorEquations.Reals.ForEach(delegate(RealReinforcementElement real)
		{
			real.ExtremesIntegrationPoint.ForEach(RealReinforcementElement.SetNewOffsets);
		});
		Parallel.ForEach(ST_CreatorEquations.Reals, AdjustSegmentEmbedment);
	}

	private void CalculateSegmentStresses(bool startDirection)
	{
		foreach (RealReinforcementElement real in ST_CreatorEquations.Reals)
		{
			IList<ReinfSegment> segments = real.IntegrationPoints;
			// Segments are updated in place, so a later segment reads neighbours whose P may
			// already be rewritten in this loop.
			foreach (ReinfSegment segment in segments.Where((ReinfSegment x) => x.P != 0.0))
			{
				int index = 0;
				double weightedFractions = 0.0;
				double weightSum = 0.0;
				Point3D origin = GetMidpoint(segment.StartPoint, segment.EndPoint);
				while (index < segment.VecReal.Count)
				{
					ReinfSegment neighbour = segment.VecReal[index];
					Point3D p = GetMidpoint(neighbour.StartPoint, neighbour.EndPoint);
					double distance = (origin - p).Length;
					double perimeterWidth = (segment.Perimeter + neighbour.Perimeter) * Parameters.PerimeterFactor / 2.0;
					double val = ComputeAngleTerm(distance, perimeterWidth);
					val *= Parameters.StressFactor;
					weightedFractions += val * (neighbour.P / neighbour.GetTotalP());
					weightSum += val;
					index++;
				}
				double ownFraction = segment.P / segment.GetTotalP();
				// The segment's own fraction has weight 1. With an own fraction of 0.5 and one
				// neighbour of weight 1 and fraction 0.3, the result is (0.5 + 0.3) / 2 = 0.4 of
				// the total.
				double newP = (1.0 * ownFraction + weightedFractions) / (weightSum + 1.0) * segment.GetTotalP();
				segment.P = newP;
			}
		}
	}

	private void CalculateSegmentEmbedmentRatios(bool sd)
	{
		foreach (RealReinforcementElement real in ST_CreatorEquations.Reals)
		{
			IList<ReinfSegment> segments = real.IntegrationPoints;
			foreach (ReinfSegment segment in segments.Where((ReinfSegment x) => x.P != 0.0))
			{
				// VecReal must be non-empty, because Max throws on an empty sequence.
				double maxWeight = Math.Max(segment.Weight, segment.VecReal.Max((ReinfSegment x) => x.Weight));
				if (maxWeight.IsRoughlyEqual(0.0, 1E-09))
				{
					continue;
				}
				double fractionSum = 0.0;
				// sd chooses whether fractions come from P_InCs_1MS or from P, for the segment and
				// for its neighbours.
				fractionSum += (sd ? (segment.P_InCs_1MS / segment.GetTotalP()) : (segment.P / segment.GetTotalP()));
				double normalisedWeightSum = segment.Weight / maxWeight;
				int i = 0;
				while (i < segment.VecReal.Count)
				{
					ReinfSegment neighbour = segment.VecReal[i];
					fractionSum += (sd ? (neighbour.P_InCs_1MS / neighbour.GetTotalP()) : (neighbour.P / neighbour.GetTotalP()));
					normalisedWeightSum += neighbour.Weight / maxWeight;
					i++;
				}
				if (!normalisedWeightSum.IsRoughlyEqual(0.0, 1E-09))
				{
					// For example, own fraction 0.6 with weight 2 and a neighbour with fraction
					// 0.2 and weight 1 (max 2) give 0.8 / 1.5 × 1, about 0.533 of the total.
					double val = fractionSum / normalisedWeightSum * (segment.Weight / maxWeight) * segment.GetTotalP();
					segment.P = val;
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
		// Gives the relative change against the larger value; first 0.002 and second 0.005 give
		// 0.003 / 0.005 = 0.6.
		return Math.Abs(second - first) / larger;
	}
}
