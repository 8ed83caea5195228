using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;

namespace SyneLin.ConnectionCalculator
{
	/// <summary>
	/// Measures how much of an edge the projected breakout areas of anchors cover. Each anchor at a
	/// position along the edge, with its distance to the edge, covers the stretch of the edge within
	/// the factor times that distance on both sides; overlapping stretches count once and the edge's
	/// ends cut them off.
	/// </summary>
	public class SegmentClipperNonThread
	{
		private readonly double segmentLength;

		private readonly double factor;

		private readonly List<Tuple<double, double>> intervals = new List<Tuple<double, double>>();

		public SegmentClipperNonThread(ISegment3D segment, double factor)
		{
			segmentLength = AnalyticGeometryCalculator.GetVectorFromSegment(segment).Magnitude;
			this.factor = factor;
		}

		/// <summary>
		/// Adds anchors as their position along the edge (from its start) and their distance to it.
		/// </summary>
		public void AddRelativePositions(IDictionary<double, double> relativePositionsWithEdgeDistances)
		{
			foreach (var item in relativePositionsWithEdgeDistances)
			{
				double half = factor * item.Value;
				intervals.Add(Tuple.Create(item.Key - half, item.Key + half));
			}
		}

		/// <summary>
		/// The length of the edge covered by the anchors' stretches.
		/// </summary>
		public double GetClippedLength()
		{
			double length = 0.0;
			double reached = double.NegativeInfinity;
			foreach (var interval in intervals.OrderBy(i => i.Item1))
			{
				double start = Math.Max(Math.Max(interval.Item1, reached), 0.0);
				double end = Math.Min(interval.Item2, segmentLength);
				if (end > start)
				{
					length += end - start;
				}

				reached = Math.Max(reached, interval.Item2);
			}

			return length;
		}
	}
}
