/*
 * Keeps a list of stretches along a member of length _dmLength. Each stretch is a LimitPoint whose
 * Location is read as its start and Magnitude as its end. HasLimitAt walks the stretches in start
 * order and gathers the distinct limitations covering a position, within tolerance lm.
 * MergedPoints builds a sorted, overlap-merged list on its first read and caches it. Every Add
 * clears that cache so it is rebuilt, and AppendPoint applies the same merge rule to a list the
 * caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.Analysis;
using App.Holders;

namespace GALVENO.Concrete.SingleCheckProject.Builder
{
    public class GreenZones
    {
        List<LimitPoint> _zones;
        List<LimitPoint> _concreteTensionRegionBoundary;
        /// <summary>
        /// Member length that HasLimitAt uses to detect stretches and positions lying past the end.
        /// </summary>
        double _dmLength;

        public GreenZones(double dmLength)
        {
            _dmLength = dmLength;
            _zones = new List<LimitPoint>();
            // Null marks the merged list as not built; ConstructConcreteTensionRegionBoundary
            // fills it on the first read of MergedPoints.
            _concreteTensionRegionBoundary = null;
        }

        public GreenZones(GreenZones gz)
        {
            _dmLength = gz._dmLength;
            _zones = new List<LimitPoint>();
            _concreteTensionRegionBoundary = null;
            // Points are copied through Add, so the new object starts with its merged cache
            // cleared and rebuilds it on demand.
            foreach (var item in gz.Points)
            {
                Add(new LimitPoint(item));
            }
        }

        internal void Add(double P, double M, CheckLimitation limitation)
        {
            _zones.Add(new LimitPoint(P, M, limitation));
            // Clearing the cache makes the next MergedPoints read include the new stretch.
            _concreteTensionRegionBoundary = null;
        }

        internal void Add(LimitPoint pair)
        {
            _zones.Add(pair);
            _concreteTensionRegionBoundary = null;
        }

        internal bool HasPoints()
        {
            return _zones.Count > 0;
        }

        /// <summary>
        /// Exposes the stored list itself, in insertion order and unsorted.
        /// </summary>
        internal IEnumerable<LimitPoint> Points => _zones;
        internal IEnumerable<LimitPoint> MergedPoints { get { ConstructConcreteTensionRegionBoundary(); return _concreteTensionRegionBoundary; } }

        /// <summary>
        /// methods takes a position and collects the limitations of all zones that apply at it
        /// </summary>
        internal bool HasLimitAt(double P, out IList<CheckLimitation> checksInConcreteTension, double lm = 1e-4)
        {
            // The list stays null when nothing matches, so callers must check the return value
            // before using it.
            checksInConcreteTension = null;

            // Sorting by start is what makes the early return below valid.
            foreach (var item in Points.OrderBy(c => c.Location))
            {
                // zone starting at the beginning of the member
                if (Math.Abs(item.Location) < lm)
                {
                    // When P is not also at the start, this stretch falls through to the general
                    // tests.
                    if (Math.Abs(P) < lm)
                    {
                        if (checksInConcreteTension is null)
                            checksInConcreteTension = new List<CheckLimitation>();

                        if (!checksInConcreteTension.Contains(item.Limit))
                            checksInConcreteTension.Add(item.Limit);
                        continue;
                    }
                }

                // zone reaching beyond the end of the member
                if (item.Magnitude > _dmLength && Math.Abs(item.Magnitude - _dmLength) > lm)
                {
                    // Only positions more than lm past the member end match a stretch that ends
                    // past the member end.
                    if (P > _dmLength && Math.Abs(P - _dmLength) > lm)
                    {
                        if (checksInConcreteTension is null)
                            checksInConcreteTension = new List<CheckLimitation>();

                        if (!checksInConcreteTension.Contains(item.Limit))
                            checksInConcreteTension.Add(item.Limit);
                        continue;
                    }
                }

                // zones are ordered, the following ones start further
                if (P < item.Location && Math.Abs(P - item.Location) > lm)
                {
                    // E.g. stretches [0,2] and [2,5], length 10, P = 1: the first adds its
                    // limitation, the second starts after 1, so true is returned.
                    return checksInConcreteTension != null && checksInConcreteTension.Count > 0;
                }

                // Only a stretch starting at or before P, within lm, adds its limitation, and only
                // if P lies before its end; P strictly inside a stretch matches too.
                if (P > item.Location || Math.Abs(P - item.Location) < lm)
                {
                    // The end is exclusive: on [0,2], P = 2 or any P within lm of 2 adds nothing.
                    if (P < item.Magnitude && Math.Abs(P - item.Magnitude) > lm)
                    {
                        if (checksInConcreteTension is null)
                            checksInConcreteTension = new List<CheckLimitation>();

                        if (!checksInConcreteTension.Contains(item.Limit))
                            checksInConcreteTension.Add(item.Limit);
                    }
                }
            }

            return checksInConcreteTension != null && checksInConcreteTension.Count > 0;
        }

        /// <summary>
        /// Sorts by start and merges overlaps. For example, [0,3] then [1,5] become [0,5]; [0,3]
        /// then [1,2] leaves [0,3]; [0,3] then [3,4] stays as two entries, because touching
        /// stretches are kept apart.
        /// </summary>
        private void ConstructConcreteTensionRegionBoundary()
        {
            // Already built since the last Add, so the cached list is reused.
            if (_concreteTensionRegionBoundary != null)
                return;

            _concreteTensionRegionBoundary = new List<LimitPoint>();

            // With no zones the result is an empty list rather than null, so MergedPoints never
            // yields null.
            if (_zones.Count == 0)
                return;

            foreach (var item in _zones.OrderBy(c => c.Location))
            {
                if (_concreteTensionRegionBoundary.Count == 0)
                {
                    _concreteTensionRegionBoundary.Add(item);
                    continue;
                }

                var last = _concreteTensionRegionBoundary.Last();
                if (Math.Abs(item.Location - last.Magnitude) < 1e-10)
                {
                    _concreteTensionRegionBoundary.Add(item);
                }
                else if (item.Location > last.Magnitude && Math.Abs(item.Location - last.Magnitude) > 1e-10)
                {
                    _concreteTensionRegionBoundary.Add(item);
                }
                else if (item.Location < last.Magnitude && Math.Abs(item.Location - last.Magnitude) > 1e-10)
                {
                    if (!(item.Magnitude < last.Magnitude && Math.Abs(item.Magnitude - last.Magnitude) > 1e-10))
                    {
                        _concreteTensionRegionBoundary.Remove(last);
                        // The widened entry gets the default CheckLimitation, so the limitations
                        // of both merged stretches are dropped.
                        _concreteTensionRegionBoundary.Add(new LimitPoint(last.Location, item.Magnitude, default(CheckLimitation)));
                    }
                }
            }
        }

        /// <summary>
        /// Compares item only with the list's last entry, so items should arrive in start order.
        /// Last() throws InvalidOperationException on an empty list, so the list must hold at least
        /// one entry.
        /// </summary>
        static internal void AppendPoint(LimitPoint item, IList<LimitPoint> _concreteTensionRegionBoundary)
        {
            var last = _concreteTensionRegionBoundary.Last();
            if (Math.Abs(item.Location - last.Magnitude) < 1e-10)
            {
                _concreteTensionRegionBoundary.Add(item);
                return;
            }

            if (item.Location > last.Magnitude && Math.Abs(item.Location - last.Magnitude) > 1e-10)
            {
                _concreteTensionRegionBoundary.Add(item);
                return;
            }

            if (item.Location < last.Magnitude && Math.Abs(item.Location - last.Magnitude) > 1e-10)
            {
                if (item.Magnitude < last.Magnitude && Math.Abs(item.Magnitude - last.Magnitude) > 1e-10)
                    return;

                _concreteTensionRegionBoundary.Remove(last);
                _concreteTensionRegionBoundary.Add(new LimitPoint(last.Location, item.Magnitude, default(CheckLimitation)));
            }
        }
    }
}
