/*
 * Computes per-segment embedment results for reinforcement elements, with each method written as
 * the body of a parallel loop. AccumulateElementEmbedment builds an integration point grid per
 * segment, prunes it and clips it against each embedment segment. It then stores the moment and
 * outline in the NoInfluence or Geometric fields, depending on Settings.CalculationType.
 * AdjustSegmentEmbedment removes shielded, differently directed embedment segments from each
 * segment's NeighbourSegments. Both call ParallelLoopState.Stop when the shared cancellation token
 * is signalled.
 */
using CI.Geometry3D;
using SyneLin.DRDesign;
using System.Collections.Generic;
using System.Threading.Tasks;
using Point3D = System.Windows.Media.Media3D.Point3D;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class ReinforcementEmbedmentDataProcessor
	{
		private void AccumulateElementEmbedment(KeyValuePair<int, RealReinforcementElement> reinfElem, ParallelLoopState state)
		{
			if (SelectionOfInitEngineParams2.CancellationToken.IsCancellationRequested)
			{
				state.Stop();
			}
			foreach (ReinfSegment seg in reinfElem.Value.Segments)
			{
				IDictionary<int, IDictionary<int, IntegrationPoint>> intPoints = BuildIntegrationPointGrid(seg, Settings.IntegrationPointsCount);
				// Pruning is told whether Effective is the active type; for Effective, no result
				// field is assigned below.
				PruneIntegrationPoints(intPoints, Settings.CalculationType == eCalculationType.Effective);
				Vector3D dir = seg.CoordinateSystem.AxisX;
				foreach (KeyValuePair<ReinfSegment, bool> s in seg.EmbedmentSegments)
				{
					Vector3D otherDir = s.Key.CoordinateSystem.AxisX;
					// The cosine between both X axes is passed with each EmbedmentSegments flag,
					// so clipping sees the relative orientation.
					double cosinus = Vector3D.CosineOfAngle(dir, otherDir);
					ClipPointsToSegment(intPoints, s.Key, s.Value, cosinus);
				}
				if (Settings.CalculationType == eCalculationType.NoInfluence)
				{
					AddRowDataBarResInfo(intPoints);
					seg.EmbedmentMoment = CalculateTotalMoment(intPoints);
					seg.EmbedmentOutline = BuildEmbedmentOutlines(intPoints, seg.Length / 2.0);
				}
				else if (Settings.CalculationType == eCalculationType.Geometric)
				{
					seg.GeometricEmbedmentMoment = CalculateTotalMoment(intPoints);
					seg.GeometricEmbedmentOutline = BuildEmbedmentOutlines(intPoints, seg.Length / 2.0);
				}
			}
		}

		private void AdjustSegmentEmbedment(RealReinforcementElement reinfElem, ParallelLoopState state)
		{
			if (SelectionOfInitEngineParams2.CancellationToken.IsCancellationRequested)
			{
				state.Stop();
			}
			foreach (ReinfSegment seg in reinfElem.Segments)
			{
				Point3D segmentDir = GetDirectionPoint(seg.From, seg.To);
				foreach (KeyValuePair<ReinfSegment, bool> otherSegKvp in seg.EmbedmentSegments)
				{
					double segLen = seg.Length;
					double otherSegLen = otherSegKvp.Key.Length;
					Point3D otherSegmentDir = GetDirectionPoint(otherSegKvp.Key.From, otherSegKvp.Key.To);
					bool isBondTang;
					System.Windows.Media.Media3D.Vector3D difference = segmentDir - otherSegmentDir;
					// Segments whose direction lies within Settings.Tolerance of this one are kept
					// without any shielding test.
					if (!MathTools.IsLess(difference.Length, Settings.Tolerance, 1e-10))
					{
						if (IsSegmentShielded(seg, otherSegKvp.Key, segLen, otherSegLen, out isBondTang, true))
						{
							seg.NeighbourSegments.Remove(otherSegKvp.Key);
						}
					}
				}
			}
		}
	}
}
