/*
 * For each edge of the concrete block's outline, picks out the anchors that sit at the smallest
 * edge distance and are deep enough to matter, then works out blow-out data for that group. The
 * data are the anchor count, axial force, spacing, C1/C2 distances, tension eccentricity and a
 * blow-out area. The area is a clipped length along the edge times a height made of two capped C1
 * terms. Results collect in BlowOutAreas, keyed by the original outline segment. Only edges that
 * get at least one qualifying anchor receive an entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Model;
using PrideZa.ConnectionCheck.GeometricCalculations.ConeBreakoutAreas;
using PrideZa.ConnectionCheck.GeometryCalculations;

namespace PrideZa.ConnectionCheck;

public class BlowOutAreaCalculator
{
    private IList<AnchorGeometry> anchorGeoms { get; set; }
    
    private IConcreteBlock concreteBlock { get; set; }
    
    private int loadCaseId { get; set; }

    /// <summary>
    /// Filled only by CalculateBlowOutAreas, so it stays empty until that method runs, and stays
    /// empty if there are no anchors.
    /// </summary>
    public IDictionary<ISegment3D, BlowOutAnchorsData> BlowOutAreas { get; set; }
    
    public BlowOutAreaCalculator(IList<AnchorGeometry> anchorGeoms, IConcreteBlock concreteBlock, int loadCaseId)
    {
        this.anchorGeoms = anchorGeoms;
        this.concreteBlock = concreteBlock;
        this.loadCaseId = loadCaseId;
        BlowOutAreas = new Dictionary<ISegment3D, BlowOutAnchorsData>();
    }

    public void CalculateBlowOutAreas()
    {
        if (anchorGeoms.Count == 0) return;

        double Avc;
        double C1_0 = double.MaxValue;
        double C1_90 = double.MaxValue;
        
        IDictionary<double, double> relPosList;
        
        // flatOutline keeps the original segments as dictionary keys, while the copy is
        // overwritten with segments transformed into the block's local system.
        IList<ISegment3D> flatOutline = concreteBlock.Geometry.Outline.Segments.ToList();
        IList<ISegment3D> flatSegments = new List<ISegment3D>(flatOutline);
        
        for (int k = 0; k < flatSegments.Count(); k++)
        {
            IPoint3D LcsSegmentStartPoint = concreteBlock.LCS.TransformToLCS(flatSegments[k].StartPoint);
            IPoint3D LcsSegmentEndPoint = concreteBlock.LCS.TransformToLCS(flatSegments[k].EndPoint);
            flatSegments[k] = new LineSegment3D(LcsSegmentStartPoint, LcsSegmentEndPoint);
        }

        // flattenedSegments is later read by the index of the matching segment in flatOutline, so
        // the two lists are paired by position.
        IList<ISegment3D> flattenedSegments = AnalyticGeometryCalculator.FlattenSegments(flatSegments);
        
        foreach (var outlineLine in flatOutline)
        {
            relPosList = new Dictionary<double, double>();
            Vector3D lineVector = AnalyticGeometryCalculator.GetVectorFromSegment(outlineLine);
            
            #region Get min edge reduction for ideal cone method when there is more cones on a segment

            // The smallest edge distance over all anchors to this edge becomes the reference that
            // selects which anchors form the blow-out group.
            double edgeReduction = anchorGeoms.Min(a => a.GetEdgeDistance(outlineLine)).Value;

            #endregion
            
            #region Get anchors that are perpendicular (not in diagonal) with the edge and edge distance is min/edge

            var anchorGroup = new AnchorBatch();

            foreach (var anchorGeom in anchorGeoms)
            {
                double? distance = anchorGeom.GetEdgeDistance(outlineLine);
                
                // An anchor qualifies if its distance matches the minimum within 1E-3 and half the
                // anchor length is at least that distance rounded to three decimals. For example,
                // length 0.2 and distance 0.1004 round to 0.1, so 0.1 - 0.1 = 0 and the anchor is
                // kept.
                if (distance is not null && distance.Value.EqualsWithTolerance(edgeReduction, 1E-3) && anchorGeom.Anchor.Length / 2 - Math.Round(distance.Value, 3) >= 0)
                {
                    anchorGroup.AddAnchorGeom(anchorGeom);
                }
            }
            
            #endregion
            
            if (anchorGroup.ListOfAnchorGeoms.Count != 0)
            {
                BlowOutAnchorsData blowOutAnchorsData = new BlowOutAnchorsData();
                blowOutAnchorsData.LoadCaseId = loadCaseId;
                
                #region Calculate blow out spacing

                blowOutAnchorsData.BlowOutCriticalAnchorsCount = anchorGroup.ListOfAnchorGeoms.Count;
                // The integral axial forces must be computed first, because Ft is read from the
                // group right after.
                anchorGroup.CalculateIntegralAxialForces(loadCaseId);
                blowOutAnchorsData.BlowOutForce = anchorGroup.Ft;

                double mirCDf;
                
                // Prefers the blow-out specific spacing. If that reports false, it falls back to
                // the general spacing and takes SxAnc, or SyAnc when SxAnc is zero.
                if (anchorGroup.CalculateAnchorsSpacing_BlowOut(out mirCDf))
                    blowOutAnchorsData.BlowOutSpacing = mirCDf;
                else
                {
                    anchorGroup.CalculateAnchorsSpacing();
                    blowOutAnchorsData.BlowOutSpacing = anchorGroup.SxAnc != 0 ? anchorGroup.SxAnc : anchorGroup.SyAnc;
                }

                #endregion
                
                #region Calculate blowout C1 and C2
                
                blowOutAnchorsData.BlowOutC1 = anchorGroup.CalculateBlowOutC1Distance(outlineLine);
                blowOutAnchorsData.BlowOutC2 = anchorGroup.CalculateBlowOutC2Distance(outlineLine);
                // Computed here so that eNx and eNy hold this load case's values before the
                // resultant is taken; e.g. eNx 3 and eNy 4 give 5.
                anchorGroup.CalculateTensionForceEccentricity(loadCaseId);

                blowOutAnchorsData.BlowOutEccN = Math.Sqrt(Math.Pow(anchorGroup.eNx, 2) + Math.Pow(anchorGroup.eNy, 2));
                
                #endregion

                #region Generate relpos list

                blowOutAnchorsData.ListOfBlowOutAnchorIDs = new List<int>();
                        
                foreach (AnchorGeometry anchorGeom in anchorGroup.ListOfAnchorGeoms)
                {
                    var vectorPointProjection = AnalyticGeometryCalculator.GetVectorFromPoints(outlineLine.StartPoint, anchorGeom.PositionInGCS);

                    // The scalar from the | operator with the unit edge direction gives the
                    // anchor's relative position along the edge, which keys relPosList.
                    double relPosLine2 = vectorPointProjection | lineVector.Normalize;
                    
                    // Anchors sharing the same relative position are counted once: only the first
                    // one's edge distance and ID are stored, and negative distances are clamped to
                    // 0.
                    if (!relPosList.ContainsKey(relPosLine2))
                    {
                        relPosList.Add(relPosLine2, Math.Max(anchorGeom.EdgeDistances[outlineLine], 0));
                        blowOutAnchorsData.ListOfBlowOutAnchorIDs.Add(((IConnectionPart)anchorGeom.Anchor).UniqueId);
                    }
                }

                #endregion
                
                double maxAnchorLength = anchorGroup.ListOfAnchorGeoms.Max(a => a.Anchor.Length);
                
                // Both heights are capped at twice C1. For example, anchor length 200, C1 60 and
                // depth 500 give C1_0 = min(200,120) = 120 and C1_90 = min(300,120) = 120.
                C1_0 = Math.Min(maxAnchorLength, 2 * blowOutAnchorsData.BlowOutC1);
                
                C1_90 = Math.Min(concreteBlock.Depth - maxAnchorLength, 2 * blowOutAnchorsData.BlowOutC1);

                // The clipper works on the local-system segment with factor 2 and the relative
                // positions with their edge distances; its clipped length is Avc.
                var segmentClipperNonThread = new SegmentClipperNonThread(flattenedSegments[flatOutline.IndexOf(outlineLine)], 2);
                segmentClipperNonThread.AddRelativePositions(relPosList);
                Avc = segmentClipperNonThread.GetClippedLength();

                // With Avc 400 and the heights above, the area is 400 * 240.
                blowOutAnchorsData.BlowOutArea = Avc * (C1_0 + C1_90);
                
                BlowOutAreas.Add(outlineLine, blowOutAnchorsData);
            }
        }
    }
}
