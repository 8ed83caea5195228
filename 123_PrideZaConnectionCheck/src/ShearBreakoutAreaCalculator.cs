/*
 * Computes concrete shear breakout areas per edge of the block outline. For each edge it collects
 * the anchors critical for that edge, nearest first, and keys each one by its relative position
 * along the edge. Each stored distance is reduced by a per-load-case reduction when one exists.
 * The anchors are then split into groups wherever neighbours along the edge lie far apart. Each
 * group's area is a clipped length along the edge times a height capped by the block depth and 1.5
 * times the edge's CaNorm. Results go into AvcAreas, keyed by the original outline segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionCheck;

public class ShearBreakoutAreaCalculator
{
    private GridGeometry anchorGridGeom { get; set; }
    
    private IConcreteBlock concreteBlock { get; set; }
    
    private int loadCaseId { get; set; }

    /// <summary>
    /// Each processed edge gets a list, possibly empty, with one entry per anchor group along that
    /// edge; the list is filled by CalculateAvcAreas.
    /// </summary>
    public IDictionary<ISegment3D, IList<ShearBreakoutAreaSegmentAnchorGroup>> AvcAreas { get; set; }

    public ShearBreakoutAreaCalculator(GridGeometry anchorGridGeom, IConcreteBlock concreteBlock, int loadCaseId)
    {
        this.anchorGridGeom = anchorGridGeom;
        this.concreteBlock = concreteBlock;
        this.loadCaseId = loadCaseId;
        AvcAreas = new Dictionary<ISegment3D, IList<ShearBreakoutAreaSegmentAnchorGroup>>();
    }

    /// <summary>
    /// With isExternalShearForce true, edges the grid does not report as critical for this load
    /// case are skipped and get no entry.
    /// </summary>
    public void CalculateAvcAreas(bool isExternalShearForce)
    {
        SortedDictionary<double, ShearBreakoutAreaSegmentAnchorGroupItem> relativeV2Positions;
        
        IList<ISegment3D> flatOutline = concreteBlock.Geometry.Outline.Segments.ToList(); 
        IList<ISegment3D> flatSegments = new List<ISegment3D>(flatOutline); 
        
        // Transforms a copy of the outline into the block's local system; flatOutline keeps the
        // original segments, which serve as keys and as the index into flattenedSegments.
        for (int k = 0; k < flatSegments.Count(); k++)
        {
            IPoint3D LcsSegmentStartPoint = concreteBlock.LCS.TransformToLCS(flatSegments[k].StartPoint);
            IPoint3D LcsSegmentEndPoint = concreteBlock.LCS.TransformToLCS(flatSegments[k].EndPoint);
            flatSegments[k] = new LineSegment3D(LcsSegmentStartPoint, LcsSegmentEndPoint);
        }

        IList<ISegment3D> flattenedSegments = AnalyticGeometryCalculator.FlattenSegments(flatSegments);
        
        foreach (var outlineLine in flatOutline)
        {
            if (isExternalShearForce && !anchorGridGeom.IsSegmentCritical(outlineLine, loadCaseId))
            {
                continue;
            }

            double AvcMin = double.MaxValue;
            relativeV2Positions = new SortedDictionary<double, ShearBreakoutAreaSegmentAnchorGroupItem>();
            var lineVector = AnalyticGeometryCalculator.GetVectorFromSegment(outlineLine);
            
            // Nearest first: at a place along the edge the front anchor's distance counts.
            foreach (var anchorGeom in anchorGridGeom.ListOfAnchorGeoms.OrderBy(a => a.EdgeDistances[outlineLine]))
            {
                // Only anchors critical for this edge contribute a position. A later, farther
                // anchor at an already used position is dropped.
                if (anchorGeom.IsSegmentCritical(outlineLine))
                {
                    var vectorPointProjection = AnalyticGeometryCalculator.GetVectorFromPoints(outlineLine.StartPoint, anchorGeom.PositionInGCS);

                    double RelPosLine2 = vectorPointProjection | lineVector.Normalize;
                    
                    if (!relativeV2Positions.ContainsKey(RelPosLine2))
                    {
                        // The reduction applies only when both the load case and this edge are
                        // present; the reduced distance is clamped so it never goes below 0.
                        if (anchorGridGeom.CaReductionsPerLoadCase.TryGetValue(loadCaseId, out var value))
                        {
                            if (value.TryGetValue(outlineLine, out double CaReduction))
                            {
                                relativeV2Positions.Add(RelPosLine2,
                                    new ShearBreakoutAreaSegmentAnchorGroupItem(anchorGeom,
                                        Math.Max(anchorGeom.EdgeDistances[outlineLine] - CaReduction, 0), RelPosLine2));
                            }
                            else // when Segment has reduced Ca (drilling is too near Segment) Ca when too small does not pass to 'anchorGridGeom.CaReductionsPerLoadCase'
                            {
                                relativeV2Positions.Add(RelPosLine2,
                                    new ShearBreakoutAreaSegmentAnchorGroupItem(anchorGeom,
                                        Math.Max(anchorGeom.EdgeDistances[outlineLine], 0), RelPosLine2));
                            }
                        }
                        else
                        {
                            relativeV2Positions.Add(RelPosLine2,
                                new ShearBreakoutAreaSegmentAnchorGroupItem(anchorGeom,
                                    Math.Max(anchorGeom.EdgeDistances[outlineLine], 0), RelPosLine2));

                        }
                    }
                }
            }

            // Since AvcMin starts at double.MaxValue, this always yields the edge's CaNorm value.
            AvcMin = Math.Min(AvcMin, anchorGridGeom.CaNorm[outlineLine]);

            IList<ShearBreakoutAreaSegmentAnchorGroup> AvcList = SeparateRelPosList(relativeV2Positions);

            foreach (var anchorGroup in AvcList)
            {
                // Factor 1.5 is passed to the clipper together with each group's own positions and
                // distances. The height is min(depth, 1.5 * CaNorm); e.g. depth 0.3 and CaNorm
                // 0.15 give 0.225, and a clipped length of 0.6 gives an area of 0.135.
                var segmentClipperNonThread = new SegmentClipperNonThread(flattenedSegments[flatOutline.IndexOf(outlineLine)], 1.5);
                Dictionary<double, double> relativePositionWithEdgeDistances = anchorGroup.Items.ToDictionary(item => item.RelativeSegPosition, item => item.Distance2Segment);
                segmentClipperNonThread.AddRelativePositions(relativePositionWithEdgeDistances);
                double h_zv = Math.Min(concreteBlock.Depth, 1.5 * AvcMin);
                anchorGroup.AvcArea = segmentClipperNonThread.GetClippedLength() * h_zv;
            }
            
            AvcAreas.Add(outlineLine, AvcList);
        }
    }
    
    /// <summary>
    /// Walks the positions in ascending order and starts a new group whenever the gap to the
    /// previous position is at least three times the first entry's edge distance.
    /// </summary>
    private IList<ShearBreakoutAreaSegmentAnchorGroup> SeparateRelPosList(SortedDictionary<double, ShearBreakoutAreaSegmentAnchorGroupItem> relPosList)
    {
        // If no anchor is critical for the edge, there are no groups.
        if (relPosList.Count == 0)
        {
            return new List<ShearBreakoutAreaSegmentAnchorGroup>();
        }

        List<ShearBreakoutAreaSegmentAnchorGroup> sortedLists = new List<ShearBreakoutAreaSegmentAnchorGroup> { new ShearBreakoutAreaSegmentAnchorGroup(new List<ShearBreakoutAreaSegmentAnchorGroupItem> { relPosList.FirstOrDefault().Value }, relPosList.Count, anchorGridGeom) };

        // zik is the edge distance of the entry with the smallest relative position, not of the
        // nearest anchor. It sets one threshold for the whole edge.
        double zik = relPosList.FirstOrDefault().Value.Distance2Segment;
        
        for (int i = 0; i < relPosList.Count - 1; i++)
        {
            double currentRelPosLine2 = relPosList.ElementAt(i).Key;
            
            // With zik 0.1 and positions 0, 0.2 and 0.5, the gap 0.2 is below 0.3 and joins the
            // group, while the gap 0.3 is not below 0.3 and starts a second group.
            if (relPosList.ElementAt(i + 1).Key - currentRelPosLine2 < 3 * zik)
            {
                sortedLists.Last().Items.Add(relPosList.ElementAt(i + 1).Value);
            }
            else
            {
                // Every new group receives the total position count and the grid, exactly as the
                // first group does.
                sortedLists.Add(new ShearBreakoutAreaSegmentAnchorGroup(new List<ShearBreakoutAreaSegmentAnchorGroupItem> { relPosList.ElementAt(i + 1).Value }, relPosList.Count, anchorGridGeom));
            }
        }
        
        return sortedLists;
    }

}
