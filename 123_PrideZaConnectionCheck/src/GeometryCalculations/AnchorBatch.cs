using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using Clipper2Lib;
using SyneLin.ConnectionCalculator;

namespace PrideZa.ConnectionCheck.GeometryCalculations
{
	/// <summary>
	/// Anchors that form one concrete cone in tension (EN 1992-4, 7.2.1.4): their embedment depth,
	/// edge distances, outer spacings, the cone's projected area on the top of the concrete block
	/// (each anchor's square of side 3 h_ef, together, cut by the block's outline), and the
	/// resultant tension with its eccentricity. Positions are taken in the concrete block's plane.
	/// </summary>
	public class AnchorBatch : IAncAnchorGeometryData, IDefaultAnchorGeometryData
	{
		private const int AreaPrecision = 6;

		public AnchorBatch()
		{
			ListOfAnchorGeoms = new List<AnchorGeometry>();
		}

		public IList<AnchorGeometry> ListOfAnchorGeoms { get; set; }

		public int LoadCaseId { get; set; }

		public double Anc { get; set; }

		/// <summary>The resultant tension of the batch's anchors.</summary>
		public double Ft { get; set; }

		public double Heff { get; set; }

		public double HeffReduction { get; set; }

		public double CaMax { get; set; }

		public double CaMin { get; set; }

		public double eNx { get; set; }

		public double eNy { get; set; }

		public double cX { get; set; }

		public double cY { get; set; }

		public double SxAnc { get; set; }

		public double SyAnc { get; set; }

		public double DefaultCaMin { get; set; }

		public double DefaultAnc { get; set; }

		public double DefaultHeff { get; set; }

		public void AddAnchorGeom(AnchorGeometry anchorGeom)
		{
			ListOfAnchorGeoms.Add(anchorGeom);
		}

		public bool IsAnchorGeomInBatch(AnchorGeometry anchorGeom)
		{
			return ListOfAnchorGeoms.Any(a => a.Anchor.UniqueId == anchorGeom.Anchor.UniqueId);
		}

		/// <summary>
		/// The embedment depth of the batch's anchors (the longest, as they share their properties).
		/// </summary>
		public double GetDefaultAnchorBatchLength()
		{
			return ListOfAnchorGeoms.Count == 0 ? 0.0 : ListOfAnchorGeoms.Max(a => a.Anchor.Length);
		}

		/// <summary>
		/// Takes the given reduction off the embedment depth (a cone of a neighbouring batch
		/// overlaps); a default calculation sets the default depth as well.
		/// </summary>
		public void SetHeff(double heffReduction, bool isDefault)
		{
			HeffReduction = heffReduction;
			Heff = Math.Max(GetDefaultAnchorBatchLength() - heffReduction, 0.0);
			if (isDefault)
			{
				DefaultHeff = Heff;
			}
		}

		/// <summary>
		/// The resultant of the anchors' tension forces in the load case; compression counts as none.
		/// </summary>
		public void CalculateIntegralAxialForces(int loadCaseId)
		{
			Ft = ListOfAnchorGeoms.Sum(a => Math.Max(a.GetInternalForce(loadCaseId)?.N ?? 0.0, 0.0));
		}

		/// <summary>
		/// The centre of the batch's anchors and the distances from it to the resultant of their
		/// tension forces, along the block's axes.
		/// </summary>
		public void CalculateTensionForceEccentricity(int loadCaseId)
		{
			var points = ListOfAnchorGeoms.Select(a => (Point: ToBlockPlane(a), N: Math.Max(a.GetInternalForce(loadCaseId)?.N ?? 0.0, 0.0))).ToList();
			if (points.Count == 0)
			{
				return;
			}

			cX = points.Average(p => p.Point.X);
			cY = points.Average(p => p.Point.Y);
			double sum = points.Sum(p => p.N);
			if (sum <= 0.0)
			{
				eNx = 0.0;
				eNy = 0.0;
				return;
			}

			eNx = Math.Abs(points.Sum(p => p.N * p.Point.X) / sum - cX);
			eNy = Math.Abs(points.Sum(p => p.N * p.Point.Y) / sum - cY);
		}

		/// <summary>
		/// The cone of the batch with the full embedment depth: its smallest edge distance and area.
		/// </summary>
		public void CalculateDefaultCaValues()
		{
			DefaultHeff = GetDefaultAnchorBatchLength();
			DefaultCaMin = GetEdgeDistances().DefaultIfEmpty(double.MaxValue).Min();
			DefaultAnc = GetProjectedArea(DefaultHeff);
			if (Heff <= 0.0)
			{
				Heff = DefaultHeff;
			}
		}

		/// <summary>
		/// The outer spacings of the batch's anchors along the block's axes.
		/// </summary>
		public void CalculateAnchorsSpacing()
		{
			var points = ListOfAnchorGeoms.Select(ToBlockPlane).ToList();
			SxAnc = points.Count == 0 ? 0.0 : points.Max(p => p.X) - points.Min(p => p.X);
			SyAnc = points.Count == 0 ? 0.0 : points.Max(p => p.Y) - points.Min(p => p.Y);
		}

		/// <summary>
		/// The smallest and largest edge distances within the critical distance c_cr,N = 1.5 h_ef and
		/// the cone's projected area. Anchors that have three or more edges within it get the
		/// reduced depth h'_ef = max(c_max / 1.5, s_max / 3) (EN 1992-4, 7.2.1.4 (8)).
		/// </summary>
		public void CalculateCaValues()
		{
			if (Heff <= 0.0)
			{
				Heff = GetDefaultAnchorBatchLength();
			}

			IList<double> distances = GetEdgeDistances();
			CaMin = distances.DefaultIfEmpty(double.MaxValue).Min();
			var near = distances.Where(c => c < 1.5 * Heff).ToList();
			CaMax = near.Count > 0 ? near.Max() : CaMin;
			if (near.Count >= 3)
			{
				double reduced = Math.Max(CaMax / 1.5, Math.Max(SxAnc, SyAnc) / 3.0);
				if (reduced < Heff)
				{
					HeffReduction += Heff - reduced;
					Heff = reduced;
				}
			}

			Anc = GetProjectedArea(Heff);
		}

		/// <summary>
		/// The spacing of the batch's anchors along an edge for blow-out: the largest distance
		/// between two of them; false for a single anchor.
		/// </summary>
		public bool CalculateAnchorsSpacing_BlowOut(out double spacing)
		{
			spacing = 0.0;
			if (ListOfAnchorGeoms.Count < 2)
			{
				return false;
			}

			foreach (var first in ListOfAnchorGeoms)
			{
				foreach (var second in ListOfAnchorGeoms)
				{
					spacing = Math.Max(spacing, AnalyticGeometryCalculator.Point2PointDistanceIn2D(ToBlockPlane(first), ToBlockPlane(second)));
				}
			}

			return true;
		}

		/// <summary>
		/// The smallest distance of the batch's anchors to the edge.
		/// </summary>
		public double CalculateBlowOutC1Distance(ISegment3D segment)
		{
			return ListOfAnchorGeoms.Select(a => GetDistance(a, segment)).DefaultIfEmpty(0.0).Min();
		}

		/// <summary>
		/// The smallest distance of the batch's anchors to the two edges next to the given one.
		/// </summary>
		public double CalculateBlowOutC2Distance(ISegment3D segment)
		{
			var segments = GetOutline();
			int index = segments.IndexOf(segment);
			if (index < 0 || segments.Count < 2)
			{
				return double.MaxValue;
			}

			var adjacent = CalcHelper.GetAdjacentIndexes(index, segments.Count);
			return ListOfAnchorGeoms.Select(a => Math.Min(GetDistance(a, segments[adjacent.Item1]), GetDistance(a, segments[adjacent.Item2]))).DefaultIfEmpty(double.MaxValue).Min();
		}

		private IList<ISegment3D> GetOutline()
		{
			var block = ListOfAnchorGeoms.FirstOrDefault()?.AnchorGrid.ConcreteBlock;
			return block?.Geometry?.Outline?.Segments.ToList() ?? new List<ISegment3D>();
		}

		/// <summary>
		/// For each edge of the block, the smallest distance of the batch's anchors to it.
		/// </summary>
		private IList<double> GetEdgeDistances()
		{
			return GetOutline().Select(s => ListOfAnchorGeoms.Select(a => GetDistance(a, s)).DefaultIfEmpty(double.MaxValue).Min()).ToList();
		}

		private static double GetDistance(AnchorGeometry anchorGeom, ISegment3D segment)
		{
			double? distance = anchorGeom.GetEdgeDistance(segment);
			if (distance.HasValue)
			{
				return distance.Value;
			}

			return AnalyticGeometryCalculator.Point2SegmentsDistances(anchorGeom.PositionInGCS, new List<ISegment3D> { segment })[segment];
		}

		private IMatrix44 BlockLcs => ListOfAnchorGeoms.FirstOrDefault()?.AnchorGrid.ConcreteBlock?.LCS;

		private IPoint3D ToBlockPlane(AnchorGeometry anchorGeom)
		{
			return BlockLcs != null ? BlockLcs.TransformToLCS(anchorGeom.PositionInGCS) : anchorGeom.PositionInGCS;
		}

		/// <summary>
		/// The area of the anchors' squares of side 3 h_ef around them, together, on the block.
		/// </summary>
		private double GetProjectedArea(double heff)
		{
			if (ListOfAnchorGeoms.Count == 0 || heff <= 0.0)
			{
				return 0.0;
			}

			double half = 1.5 * heff;
			var squares = new PathsD();
			foreach (var anchorGeom in ListOfAnchorGeoms)
			{
				IPoint3D p = ToBlockPlane(anchorGeom);
				squares.Add(new PathD
				{
					new PointD(p.X - half, p.Y - half),
					new PointD(p.X + half, p.Y - half),
					new PointD(p.X + half, p.Y + half),
					new PointD(p.X - half, p.Y + half),
				});
			}

			PathsD cone = Clipper.Union(squares, new PathsD(), FillRule.NonZero, AreaPrecision);
			var outline = GetOutline();
			if (outline.Count < 3)
			{
				return Math.Abs(Clipper.Area(cone));
			}

			var block = new PathD();
			foreach (var segment in outline)
			{
				IPoint3D p = BlockLcs != null ? BlockLcs.TransformToLCS(segment.StartPoint) : segment.StartPoint;
				block.Add(new PointD(p.X, p.Y));
			}

			PathsD onBlock = Clipper.Intersect(cone, new PathsD { block }, FillRule.NonZero, AreaPrecision);
			return Math.Abs(Clipper.Area(onBlock));
		}
	}
}
