using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel.BoundaryConditions;
using AnalysisModel.Loading;
using AnalysisModel.Results;
using AnalysisModel.Settings;
using AnalysisModelMesher.Surfaces;
using GALVENO.Analysis;
using CI.CrossSection;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Loading;
using CI.Material;
using GALVENO.StructModel;
using GALVENO.StructModel.ActionEffectAnalysis;
using GALVENO.StructModel.BaseLine;
using GALVENO.StructModel.CrossSections;
using GALVENO.StructModel.CrossSections.FoldedPlate;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.SoilStructureInteraction;
using GALVENO.StructModel.Structure;
using PrideZa.Diagnostics;

namespace AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatch
	{
		#region Protected methods

		/// <summary>
		/// Creates nodes in relative positions from starting point of segment.
		/// </summary>
		/// <paramname="relPositions">List of relative positions of new nodes on segment.</param>
		/// <paramname="segmentNodes">Nodes belonging to actual segment.</param>
		/// <paramname="initialImperfections">Point initial imperfections</param>
		protected void CreatePointsFromRelativePositions(IDictionary<ISegment3D, IList<BindedPointPosition>> relPositions, IDictionary<ISegment3D, IList<IPoint3D>> segmentNodes, IEnumerable<IInitialImperfectionOfPoint> initialImperfections)
		{
			// The map is replaced on every call, so it only relates nodes created by this call to
			// their source points.
			pointMap = new Dictionary<IPoint3D, IPoint3D>(new GeomComparer());
			foreach (var kvp in relPositions)
			{
				var segment = kvp.Key;
				var posList = kvp.Value;
				var nodeList = new List<IPoint3D>();
				// Segments that already have a node list are skipped, which keeps nodes from
				// earlier calls.
				if (!segmentNodes.ContainsKey(segment))
				{
					// Positions are evaluated on the imperfect geometry, so new nodes already
					// include the imperfection offsets.
					var originSegment = ApplyInitialImperfections(segment, initialImperfections);
					segmentNodes.Add(segment, nodeList);
					foreach (var pPos in posList)
					{
						IPoint3D pPoint = null;
						// Positions that do not resolve to a point produce no node, so nodeList
						// can be shorter than posList.
						if (originSegment.PointAtRelative(pPos.RelPos, out pPoint))
						{
							// create node corresponding to points shared with other segment/joint
							CI.Geometry3D.Point3D vectPoint = pPoint as CI.Geometry3D.Point3D;
							AnalysisModel.Node n = CreateNode(vectPoint);
							nodeList.Add(n);
							// Dictionary.Add throws if a node with equal geometry under
							// GeomComparer is already a key.
							pointMap.Add(n, pPos.Point);
						}
					}
				}
			}
		}

		/// <summary>
		/// Creates nodes in relative positions from starting point of segment.
		/// </summary>
		/// <paramname="relPositions">List of relative positions of new nodes on segment.</param>
		/// <paramname="segmentNodes">Nodes belonging to actual segment.</param>
		/// <paramname="initialImperfections">Point initial imperfections</param>
		protected void CreatePointsFromRelativePositions(IDictionary<ISegment3D, IList<double>> relPositions, IDictionary<ISegment3D, IList<IPoint3D>> segmentNodes, IEnumerable<IInitialImperfectionOfPoint> initialImperfections)
		{
			foreach (var kvp in relPositions)
			{
				var segment = kvp.Key;
				var posList = kvp.Value;
				var nodeList = new List<IPoint3D>();

				// Segments that already have a node list are skipped, which keeps nodes from
				// earlier calls.
				if (!segmentNodes.ContainsKey(segment))
				{
					var originSegment = ApplyInitialImperfections(segment, initialImperfections);
					segmentNodes.Add(segment, nodeList);
					foreach (var pPos in posList)
					{
						IPoint3D pPoint = null;
						// Positions that do not resolve to a point produce no node, so nodeList
						// can be shorter than posList.
						if (originSegment.PointAtRelative(pPos, out pPoint))
						{
							// create node corresponding to points shared with other segment/joint
							CI.Geometry3D.Point3D vectPoint = pPoint as CI.Geometry3D.Point3D;
							AnalysisModel.Node n = CreateNode(vectPoint);
							nodeList.Add(n);
						}
					}
				}
			}
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Gets source segment with applied initial imperfection if any is defined
		/// </summary>
		/// <param name="modelSegment"></param>
		/// <param name="initialImperfections"></param>
		private static ISegment3D ApplyInitialImperfections(ISegment3D modelSegment, IEnumerable<IInitialImperfectionOfPoint> initialImperfections)
		{
			if (initialImperfections != null && initialImperfections.Any())
			{
				// Only the first imperfection for each location is used; any later ones with the
				// same location are ignored.
				var imStart = initialImperfections.FirstOrDefault(x => x.ImperfectionLocation == PointImperfectionLocation.Start);
				var imEnd = initialImperfections.FirstOrDefault(x => x.ImperfectionLocation == PointImperfectionLocation.End);
				// Only arc segments have a centre, so the centre imperfection is looked up only
				// for them.
				if (modelSegment is IArcSegment3D)
				{
					var imCenter = initialImperfections.FirstOrDefault(x => x.ImperfectionLocation == PointImperfectionLocation.Center);
					if (imStart != null || imEnd != null || imCenter != null)
					{
						IPoint3D p1 = imStart == null ? modelSegment.Start : modelSegment.Start.Plus(imStart.Imperfections);
						IPoint3D p2 = imEnd == null ? modelSegment.End : modelSegment.End.Plus(imEnd.Imperfections);
						IPoint3D center = imCenter == null ? (modelSegment as IArcSegment3D).Center : (modelSegment as IArcSegment3D).Center.Plus(imCenter.Imperfections);
						// The segment is cloned, so the model segment itself is never moved.
						var segmentNew = modelSegment.GetClone(false);
						segmentNew.Start = p1;
						segmentNew.End = p2;
						(segmentNew as IArcSegment3D).Center = center;
						return segmentNew;
					}
				}
				// line segment
				else if (imStart != null || imEnd != null)
				{
					IPoint3D p1 = imStart == null ? modelSegment.Start : modelSegment.Start.Plus(imStart.Imperfections);
					IPoint3D p2 = imEnd == null ? modelSegment.End : modelSegment.End.Plus(imEnd.Imperfections);
					var segmentNew = modelSegment.GetClone(false);
					segmentNew.Start = p1;
					segmentNew.End = p2;
					return segmentNew;
				}
			}

			// Reached when there are no imperfections or none match the segment type; the original
			// segment is returned unchanged.
			return modelSegment;
		}

		/// <summary>
		/// Updates relative position arrays in sections.
		/// </summary>
		/// <param name="relPositions">Positions on segments.</param>
		protected void UpdateRelativePositions(IDictionary<ISegment3D, IList<double>> relPositions)
		{
			var keyList = relPositions.ToList();
			int i = 0;
			foreach (var kvp in relPositions)
			{
				++i;

				// start is array of relative positions belonging to segment 1
				var start = kvp.Value;
				var iSegment = kvp.Key;
				// j starts at the already incremented i, so each unordered pair of segments is
				// visited once and unified in both directions below.
				for (int j = i; j < keyList.Count; j++)
				{
					var kvpTmp = keyList[j];
					var secondSegment = kvpTmp.Key;
					if (iSegment != secondSegment)
					{
						// the same intersection points must be in relative positions arrays of both segments -> Unify
						var end = kvpTmp.Value;
						UnifyRelPositions(iSegment, start, secondSegment, end);
						UnifyRelPositions(secondSegment, end, iSegment, start);
					}
				}
			}
		}

		private void InsertNodePositions(IDictionary<ISegment3D, IList<double>> segmentRelativePositions, IList<IPoint3D> intersectionPoints)
		{
			if (intersectionPoints == null || !intersectionPoints.Any())
			{
				return;
			}

			var lstIP = intersectionPoints.ToList();
			foreach (var kvp in segmentRelativePositions)
			{
				// Stops early once every intersection point has been placed.
				if (!lstIP.Any())
				{
					return;
				}
				var ideSegmentRelPos = kvp.Value;
				var ideSegment = kvp.Key;

				// Iterates over a copy because matched points are removed from lstIP inside the
				// loop.
				foreach (var p in lstIP.ToList())
				{
					double relPos = 0;
					if (ideSegment.FindRelativePosition(p, out relPos, 0.001, 0.0001, false))
					{
						InsertPositionSorted(relPos, ideSegmentRelPos, ideSegment.LineLength);
						// A point is removed once it is placed, so each intersection point is
						// added only to the first segment it lies on.
						var b = lstIP.Remove(p);
					}
				}
			}
		}
		/// <summary>
		/// This method unifies all relative positions of two segments which form single line
		/// </summary>
		/// <param name="ideSegment"></param>
		/// <param name="segPos"></param>
		/// <param name="ideSegmentNext"></param>
		/// <param name="segPosNext"></param>
		public void UnifyRelPositionsTwoSegments(ISegment3D ideSegment, IList<double> segPos, ISegment3D ideSegmentNext, IList<double> segPosNext)
		{
			for (int p = 0; p < segPos.Count; p++)
			{
				var relPos = segPos[p];
				IPoint3D newPoint = null;
				if (ideSegment.PointAtRelative(relPos, out newPoint))
				{
					double relPosNext = 0;
					// A looser tolerance than in InsertNodePositions is used here, so points near
					// a shared end of continuing segments are still found on the next segment.
					if (ideSegmentNext.FindRelativePosition(newPoint, out relPosNext, 0.0005, 0.0005, false))
					{
						InsertPositionSorted(relPosNext, segPosNext, ideSegmentNext.LineLength);
					}
				}
			}
		}

		/// <summary>
		/// Adds solution of intersections positions to array of relative positions. Not dublicate but inserting is carried out.
		/// </summary>
		/// <param name="positionToBeUnified">"Key position at actual intersection." </param>
		/// <param name="segmentRelativePositions">"Array of relative positions on segment." </param>
		/// <param name="segmentLength">Length of segment.</param>
		private void InsertPositionSorted(double positionToBeUnified, IList<double> segmentRelativePositions, double segmentLength)
		{
			// relEps = eps/segmentLenght
			double relEps = 0.0001 / segmentLength;

			// control if key position is out of interval (0,1)
			if (positionToBeUnified <= 0 || positionToBeUnified >= 1)
			{
				return;
			}
			else
			{
				int i = 0;

				// every element of array of positions is compared by key position
				while (i < segmentRelativePositions.Count - 1)
				{
					// this way two contiguous items are getting because new item must be insert between contiguous items or position exists in the array
					double firstToCompare = segmentRelativePositions[i];
					double secondToCompare = segmentRelativePositions[i + 1];

					// is first contiguous item almost equal the key position?
					if (firstToCompare.AlmostEquals(positionToBeUnified, relEps))
					{
						{
							// The first entry is never overwritten, so the segment start keeps its
							// stored value.
							if (i > 0)
							{
								// A near match is snapped to the incoming value, so segments that
								// share the point end up with identical positions.
								segmentRelativePositions[i] = positionToBeUnified;
							}
						}
						// breaking because dublicate is detected and no insert is needed to do

						return;
					}

					// is second contiguous item almost equal the key position?
					else if (secondToCompare.AlmostEquals(positionToBeUnified, relEps))
					{
						// The last entry is never overwritten, so the segment end keeps its stored
						// value.
						if (i < segmentRelativePositions.Count - 2)
						{
							segmentRelativePositions[i + 1] = positionToBeUnified;
						}
						// breaking because dublicate is detected and no insert is needed to do
						return;
					}
					// can be the key position inserted between two contiguous items?
					else if (firstToCompare < positionToBeUnified && positionToBeUnified < secondToCompare)
					{
						// insert is done and the main loop is breaked
						segmentRelativePositions.Insert(i + 1, positionToBeUnified);
						return;
					}
					// this item's pair will be compared
					++i;
				}
			}
		}

		private IDictionary<ISegment3D, IList<double>> BuildSegmentPositions(CI.Geometry3D.IPolyLine3D polyLine)
		{
			IDictionary<ISegment3D, IList<double>> memberRelativePositions = new Dictionary<ISegment3D, IList<double>>(new GeomEqualityComparer());

			foreach (var ideSegment in polyLine.GetSegmentIterator())
			{
				var relPos = this.Nodes;
				memberRelativePositions.Add(ideSegment, relPos);
			}

			return memberRelativePositions;
		}
		#endregion
	}
}
