/*
 * Folds the point loads that lie on part of a segment into two new end point loads and, where
 * CalculateNewLoadOnLine returns them, into line loads. Both Transform methods find the polyline
 * that holds the segment. CalculateReaction then creates joint loads at the beg and end fractions,
 * splits each qualifying point load between them by the lever rule, and sums a per-component
 * impulse. Finally the collected loads are taken out of lip and the results are appended to
 * listLoL. CalculateReaction must run first, because it fills listRemovedLiP and the impulse that
 * later steps read.
 */
using GALVENO;
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace StructuralModelTools
{
    public static partial class StructuralModelOperations
    {
        /// <summary>
        /// Same pipeline as TransformToElement2, plus a check on the resultant's position for spans
        /// longer than a fifth of baseLength. Returns false when any non-zero component's resultant
        /// lies outside the middle third of the span; lip and listLoL are then left unchanged.
        /// </summary>
        private static bool TransformToElementBase(
         IStructuralModel structuralModel,
         ISegment3D segment,
         double beg,
         double end,
         IList<ILoadInPoint> lip,
         IList<ILoadOnLine> lol,
         IList<ILoadOnLine> listLoL,
         IList<ILoadInPoint> listLiP,
         double baseLength)
        {
            // nejdříve je třeba určit, na kterém segmentu se nachází koncové body novévznikajícího elementu
            var container = structuralModel.GetStructuralElementsContainer();

            // The first polyline whose segments include this segment is used, so a segment shared
            // by several polylines is treated as part of the first one found.
            var polyline = container.GetContainer<IPolyLine3D>()
                .FirstOrDefault(x => x.GetSegments().Contains(segment));

            var segIndex = GetSegmentIndex(polyline, segment);

            ILoadInPoint joint1 = null;
            ILoadInPoint joint2 = null;
            Impulse totalImpulse;

            List<ILoadInPoint> listRemovedLiP = new List<ILoadInPoint>();

            // Creates joint1 and joint2, fills totalImpulse, and adds entries to listLiP and
            // listRemovedLiP.
            CalculateReaction(structuralModel, polyline, segment, beg, end, lip, lol, out joint1, out joint2, listLiP, out totalImpulse, listRemovedLiP);

            double len = segment.Length;
            // Converts the fraction span into a real length; Math.Abs makes the order of beg and
            // end irrelevant. Example: segment 12, beg 0.25, end 0.75 gives 6.
            len *= Math.Abs(end - beg);

            // The check only runs for spans above 20% of baseLength; with baseLength 20, only
            // spans longer than 4 are checked.
            if (baseLength * .2 < len)
            {
                var impulse = totalImpulse.Forces;
                foreach (LoadImpulseComponent LoadImpulseComponent in Enum.GetValues(typeof(LoadImpulseComponent)))
                {
                    var value = impulse[LoadImpulseComponent];
                    // Components whose summed vector is zero are skipped, so a component with no
                    // load cannot produce a 0/0 ratio.
                    if (!MathUtils.AreEqual(value.Length, 0.0, 1e-9))
                    {
                        value = impulse[LoadImpulseComponent];

                        // value.Y / value.X is the lever arm of the summed (force, force × arm) vector.
                        // After subtracting len, the rest must lie within [len/3, 2·len/3] ±
                        // 0.0001, or the change is rejected. Example: for len 6, the arm must
                        // be between 8 and 10.
                        double abs = Math.Abs(value.Y / value.X) - len;

                        // Both bounds use a 0.0001 tolerance, so a resultant marginally outside
                        // the middle third is still accepted.
                        if (MathUtils.IsLesser(abs, len / 3d, 0.0001)
                            || MathUtils.IsGreater(abs, 2d * len / 3d, 0.0001))
                        {
                            return false;
                        }
                    }
                }
            }

            // Removal happens only after the check passes, which is why a rejected call leaves lip
            // untouched.
            foreach (ILoadInPoint l in listRemovedLiP)
            {
                var t = lip.Remove(l);
            }

            // Either half of the returned tuple may be null, and only non-null line loads are
            // added.
            var tuple = CalculateNewLoadOnLine(structuralModel, polyline, segment, beg, end, joint1, joint2, totalImpulse, listLiP);
            if (tuple.Item1 != null)
                listLoL.Add(tuple.Item1);
            if (tuple.Item2 != null)
                listLoL.Add(tuple.Item2);

            return true;
        }

        /// <summary>
        /// Runs the same steps as TransformToElementBase without the position check, so it always
        /// returns true.
        /// </summary>
        private static bool TransformToElement2(
         IStructuralModel structuralModel,
         ISegment3D segment,
         double beg,
         double end,
         IList<ILoadInPoint> lip,
         IList<ILoadOnLine> lol,
         IList<ILoadOnLine> listLoL,
         IList<ILoadInPoint> listLiP)
        {
            // nejdříve je třeba určit, na kterém segmentu se nachází koncové body novévznikajícího elementu
            var container = structuralModel.GetStructuralElementsContainer();

            var polyline = container.GetContainer<IPolyLine3D>()
                .FirstOrDefault(x => x.GetSegments().Contains(segment));

            var segIndex = GetSegmentIndex(polyline, segment);

            ILoadInPoint joint1 = null;
            ILoadInPoint joint2 = null;
            Impulse totalImpulse;

            List<ILoadInPoint> listRemovedLiP = new List<ILoadInPoint>();

            CalculateReaction(structuralModel, polyline, segment, beg, end, lip, lol, out joint1, out joint2, listLiP, out totalImpulse, listRemovedLiP);

            foreach (ILoadInPoint l in listRemovedLiP)
            {
                var t = lip.Remove(l);
            }

            var tuple = CalculateNewLoadOnLine(structuralModel, polyline, segment, beg, end, joint1, joint2, totalImpulse, listLiP);
            if (tuple.Item1 != null)
                listLoL.Add(tuple.Item1);
            if (tuple.Item2 != null)
                listLoL.Add(tuple.Item2);

            return true;
        }

        /// <summary>
        /// Creates point loads at the span ends and distributes the qualifying point loads of lip
        /// onto them. Loads that stay as point loads go to listLiP, and every consumed or carried
        /// load goes to listRemovedLiP for the caller to remove from lip.
        /// </summary>
        private static void CalculateReaction(
            IStructuralModel structuralModel,
            IPolyLine3D poly,
            ISegment3D segment,
            double beg,
            double end,
            IList<ILoadInPoint> lip,
            IList<ILoadOnLine> lol,
            out ILoadInPoint joint1,
            out ILoadInPoint joint2,
            IList<ILoadInPoint> listLiP,
            out Impulse totalImpulse,
            IList<ILoadInPoint> listRemovedLiP)
        {
            int segIndex = GetSegmentIndex(poly, segment);

            double prevLength = 0d;
            // Sums the lengths of the segments before this one, turning a fraction on the segment
            // into a distance along the whole polyline.
            for (int i = 0; i < segIndex; i++)
            {
                prevLength += poly.GetSegment(i).Length;
            }

            double polyLen = poly.Length;
            double segLen = segment.Length;

            double points = prevLength + segLen * beg;
            // Example: segments of lengths 4 and 6, segIndex 1, beg 0.5 give 4 + 3 = 7, so the
            // point sits at polyline parameter 0.7.
            IPoint3D newP1 = poly.GetPointAt(points / polyLen);
            double dist = prevLength + segLen * end;
            IPoint3D newP2 = poly.GetPointAt(dist / polyLen);
            // len is a fraction of the segment; it is multiplied by segLen wherever a real length
            // is needed.
            double len = Math.Abs(end - beg);

            //pokud na segmentu zousti nějaké zatížení, musím spočítat reakce v bodu na úseku podělené délkou segmentu ky které jsou zbylé body rozděleny
            joint1 = structuralModel.GetLoadsContainer().AddLoadInPoint();
            joint1.Point = newP1;
            joint1.Direction = LoadDirection.InElementCSys;

            joint2 = structuralModel.GetLoadsContainer().AddLoadInPoint();
            joint2.Point = newP2;
            joint2.Direction = LoadDirection.InElementCSys;

            totalImpulse = new Impulse();

            double p1 = 0d;
            int seg1 = 0;
            // Iterates over a snapshot of lip, so the lists being filled never alter the
            // enumeration.
            foreach (var p in lip.ToList())
            {
                if (p.Point is IPointOnLine pOnLine)
                {
                    if (pOnLine.GetParent().GetSegments().Contains(segment))
                    {
                        double position = pOnLine.Position;
                        // p1 and seg1 receive, by reference, the load's fraction within its
                        // segment and that segment's index; only loads on this segment are handled
                        // below.
                        poly.GetPositionOnPolyline(position, ref p1, ref seg1);

                        if (seg1 == segIndex)
                        {
                            // Both sides are scaled by segLen, so the 0.0001 tolerance is in
                            // length units rather than in fractions.
                            if (MathUtils.AreEqual(p1 * segLen, beg * segLen, 0.0001) || MathUtils.AreEqual(p1 * segLen, end * segLen, 0.0001))
                            {
                                // Loads with direction 1, -1 or 0 at a span end are kept as point
                                // loads, not distributed. The Contains guard stops a load from
                                // being listed twice.
                                if (Math.Abs(p.Direction) == 1)
                                {
                                    if (!listLiP.Contains(p))
                                    {
                                        listLiP.Add(p);
                                        listRemovedLiP.Add(p);
                                    }
                                    continue;
                                }
                                else if (p.Direction == 0)
                                {
                                    if (!listLiP.Contains(p))
                                    {
                                        listLiP.Add(p);
                                        listRemovedLiP.Add(p);
                                    }
                                    continue;
                                }
                                else if (Math.Abs(p.Direction) == 2)
                                {
                                    // Only -2 at the start and 2 at the end are distributed. A 2
                                    // at the start, a -2 at the end, or any other direction value
                                    // at an endpoint falls through and stays in lip.
                                    if (p.Direction == -2)
                                    {
                                        if (MathUtils.AreEqual(p1 * segLen, beg * segLen, 0.0001))
                                        {
                                            // At the start pos is close to 0, so CalcReact gives
                                            // nearly the whole value to joint1. At the end pos is
                                            // close to len, so nearly all of it goes to joint2.
                                            double pos = (p1 - beg) * segLen;

                                            foreach (LoadImpulseComponent component in Enum.GetValues(typeof(LoadImpulseComponent)))
                                            {
                                                CalcReact(pos, len * segLen, p, joint1, joint2, component);
                                                CalcSummary(pos, len * segLen, p, totalImpulse, component);
                                            }
                                            listRemovedLiP.Add(p);
                                            continue;
                                        }
                                    }

                                    if (p.Direction == 2 && MathUtils.AreEqual(p1 * segLen, end * segLen, 0.0001))
                                    {
                                        double pos = (p1 - beg) * segLen;
                                        foreach (LoadImpulseComponent component in Enum.GetValues(typeof(LoadImpulseComponent)))
                                        {
                                            CalcReact(pos, len * segLen, p, joint1, joint2, component);
                                            CalcSummary(pos, len * segLen, p, totalImpulse, component);
                                        }
                                        listRemovedLiP.Add(p);
                                    }
                                }
                            }
                            else
                            {
                                // Only loads strictly inside the span, beyond the tolerance, are
                                // distributed and consumed.
                                if (MathUtils.IsGreater(p1 * segLen, beg * segLen, 0.0001))
                                {
                                    if (MathUtils.IsLesser(p1 * segLen, end * segLen, 0.0001))
                                    {
                                        double pos = (p1 - beg) * segLen;

                                        foreach (LoadImpulseComponent component in Enum.GetValues(typeof(LoadImpulseComponent)))
                                        {
                                            CalcReact(pos, len * segLen, p, joint1, joint2, component);
                                            CalcSummary(pos, len * segLen, p, totalImpulse, component);

                                        }
                                        listRemovedLiP.Add(p);
                                        continue;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (!listLiP.Contains(p))
                {
                    // Loads not placed on a line are carried into listLiP and marked for removal,
                    // unless listLiP already contains them.
                    listLiP.Add(p);
                    listRemovedLiP.Add(p);
                }
            }

            foreach (var l in lol.Where(x => x.GetParent().GetSegments().Contains(segment)))
            {
                return;
            }

        }

        /// <summary>
        /// Lever-rule split of one component between a and b, added onto their current values so
        /// that several loads accumulate. Example: val 10, pos 2, len 8 gives 2.5 to b and 7.5 to
        /// a. The two shares always sum to val, and len must be non-zero.
        /// </summary>
        private static void CalcReact(double pos, double len, ILoadInPoint p, ILoadInPoint a, ILoadInPoint b, LoadImpulseComponent component, double coeff = 1.0)
        {
            double val = p.GetValue(component) * coeff;

            double shareB = val * pos / len;
            double shareA = val * (len - pos) / len;

            a.SetValue(component, a.GetValue(component) + shareA);
            b.SetValue(component, b.GetValue(component) + shareB);
        }

        /// <summary>
        /// Adds one load's contribution to the impulse as a (force, force × arm) vector, with the
        /// arm measured as pos + len.
        /// </summary>
        private static void CalcSummary(double pos, double len, ILoadInPoint p, Impulse impulse, LoadImpulseComponent component, double coeff = 1.0)
        {
            double val = p.GetValue(component) * coeff;

            // Dividing the summed Y by the summed X gives the force-weighted mean of pos plus len.
            // Example: 10 at pos 2 and 30 at pos 4 with len 6 give 380 / 40 = 9.5. Subtracting 6
            // leaves 3.5, which lies within [2, 4], so the span is accepted.
            Vector tmp = new Vector(val, val * (pos + len));

            impulse.SetValue(component, impulse.GetValue(component) + tmp);
        }
    }
}
