/*
 * Chains connection line segments into 2D polylines by matching end points within a tolerance of
 * 1e-06. The method sweeps the remaining segments again and again, growing one chain at either end
 * and taking each matched segment out of the pool. When a sweep adds nothing, the chain becomes a
 * PolyLine2D and the next sweep starts a new one. Empty input yields an empty list.
 */
using GALVENO;
using CI.Geometry2D;
using CI.Math;
using SyneLin.DRDesign;
using System;
using System.Collections.Generic;
using System.Linq;
using Point = System.Windows.Point;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD
    {
        /// <summary>
        /// Every input segment lands in exactly one returned polyline.
        /// </summary>
        private IList<IPolyLine2D> ChainSegmentsToPolyLines(IList<ConnectionLineSegment> lines)
        {
            IList<IPolyLine2D> mergedLines = new List<IPolyLine2D>();
            // Each entry pairs a point with its segment; the first entry's point becomes the
            // polyline start.
            List<Tuple<Point, CI.Geometry2D.ISegment2D>> listIntermediate = new List<Tuple<Point, CI.Geometry2D.ISegment2D>>();

            List<ConnectionLineSegment> linesList = lines.ToList();
            var linesStart = linesList.Count;
            while (linesList.Count > 0)
            {
                // Iterates over a copy because matched lines are removed from linesList during the
                // sweep. A line passed over early can still join on a later sweep, because the
                // chain persists while lines keep being taken.
                var linesLocList = linesList.ToList();
                foreach (var line in linesLocList)
                {
                    if (listIntermediate.Count > 0)
                    {
                        // The line starts at the last segment's F point, so it is appended
                        // unchanged.
                        if (DRDUtils.PointEqual(line.Start, DRDUtils.asPoint(listIntermediate.Last().Item2.F), 1e-06))
                        {
                            listIntermediate.Add(Tuple.Create<Point, ISegment2D>(line.Start, line.toLine2d()));
                            linesList.Remove(line);
                        }
                        else if (DRDUtils.PointEqual(line.toLine2d().F, DRDUtils.asPoint(listIntermediate[0].Item1), 1e-06))
                        {
                            // The line's F point meets the chain's start point, so it goes in
                            // front unchanged.
                            listIntermediate.Insert(0, Tuple.Create<Point, ISegment2D>(line.Start, line.toLine2d()));
                            linesList.Remove(line);
                        }
                        else if (DRDUtils.PointEqual(line.Start, listIntermediate[0].Item1, 1e-06))
                        {
                            // The line shares the chain's start point, so it goes in front after
                            // DRDUtils.inversedSegment.
                            ISegment2D seg = DRDUtils.inversedSegment(line.toLine2d()) as ISegment2D;
                            Point p = line.Start;
                            Point pe = DRDUtils.asPoint(seg, ref p);
                            listIntermediate.Insert(0, Tuple.Create(pe, seg));
                            linesList.Remove(line);
                        }
                        else if (DRDUtils.PointEqual(line.toLine2d().F, listIntermediate.Last().Item2.F, 1e-06))
                        {
                            // The line's F point meets the last segment's F point; its inversed
                            // segment is appended.
                            ISegment2D seg = DRDUtils.inversedSegment(line.toLine2d()) as ISegment2D;
                            Point p = line.Start;
                            Point pe = DRDUtils.asPoint(seg, ref p);
                            listIntermediate.Add(Tuple.Create(pe, seg));
                            linesList.Remove(line);
                        }
                    }
                    else
                    {
                        // An empty chain takes the sweep's first line, so each sweep after a flush
                        // removes at least one line and the loop ends.
                        listIntermediate.Add(Tuple.Create<Point, ISegment2D>(line.Start, line.toLine2d()));
                        linesList.Remove(line);
                    }
                }
                // Example: with three lines where two touch, sweep one takes two (count 3 to 1),
                // sweep two takes none so that chain is emitted, and sweep three seeds with the
                // last line (1 to 0).
                if (linesStart == linesList.Count)
                {
                    if (listIntermediate.Count > 0)
                    {
                        PolyLine2D polyLine2D = new PolyLine2D();
                        polyLine2D.StartPoint = DRDUtils.asPoint(listIntermediate[0].Item1);
                        polyLine2D.Segments.AddRange(listIntermediate.Select((t) => { return t.Item2; }));
                        mergedLines.Add(polyLine2D);
                    }
                    listIntermediate.Clear();
                }
                linesStart = linesList.Count;
            }
            // The last chain is still open when the pool empties.
            if (listIntermediate.Count > 0)
            {
                PolyLine2D polyLine2D = new PolyLine2D();
                polyLine2D.StartPoint = DRDUtils.asPoint(listIntermediate[0].Item1);
                polyLine2D.Segments.AddRange(listIntermediate.Select((t) => { return t.Item2; }));
                mergedLines.Add(polyLine2D);
            }
            return mergedLines;
        }
    }
}
