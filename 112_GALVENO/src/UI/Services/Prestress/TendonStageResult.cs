/*
 * Holds, for one tendon in one construction stage, a list of stresses along the tendon and a list
 * of non-conformities. AddStress keeps the stress list ordered by point position. GetStress relies
 * on that order to return an exact value, to interpolate linearly between neighbours, or to
 * extrapolate linearly from the two end points. Each entry pairs a point with a stress and an
 * optional elastic value, and both values are interpolated the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.Services.Prestress;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel.Structure;
using SyneLin.StructModel.Libraries.ConstructionStage;

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// Stage result for one tendon, contains non-conformity analyses and stresses.
    /// </summary>
    public class TendonStageResult : ITendonStageResult
    {
        private ITendon tendon;
        private IConstructionStage stage;
        private IList<Tuple<ITendonPoint3D, Tuple<double, double>>> stresses;
        /// <summary>
        /// Null until the first AddNonconformity call, so NonConformity returns null for a result
        /// that has none.
        /// </summary>
        private IList<INonConformity> nonconformity;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="tendon">tendon</param>
        /// <param name="stage">stage</param>
        public TendonStageResult(ITendon tendon, IConstructionStage stage)
        {
            this.tendon = tendon;
            this.stage = stage;
            stresses = new List<Tuple<ITendonPoint3D, Tuple<double, double>>>();
        }

        /// <summary>
        /// Returns tendon.
        /// </summary>
        public ITendon Tendon
        {
            get { return tendon; }
        }

        /// <summary>
        /// Returns stage.
        /// </summary>
        public IConstructionStage Stage
        {
            get { return stage; }
        }

        /// <summary>
        /// Result data - stresses.
        /// </summary>
        public IList<Tuple<ITendonPoint3D, Tuple<double, double>>> Stresses
        {
            get { return stresses; }
        }

        /// <summary>
        /// Non-conformity.
        /// </summary>
        public IList<INonConformity> NonConformity
        {
            get { return nonconformity; }
        }

        /// <summary>
        /// Adds nonconformity.
        /// </summary>
        /// <param name="nonc">nonconformity</param>
        public void AddNonconformity(INonConformity nonc)
        {
            if (nonconformity == null)
            {
                nonconformity = new List<INonConformity>();
                nonconformity.Add(nonc);
            }
            else
            {
                // At most one non-conformity per Purpose is kept; a later one with an already
                // stored Purpose is ignored and the first one stays.
                if (!nonconformity.Any(it => it.Purpose == nonc.Purpose))
                    nonconformity.Add(nonc);
            }
        }

        /// <summary>
        /// Returns maximal stress or NaN.
        /// </summary>
        public double MaxStress
        {
            get
            {
                // Only the stress value (Item1) is considered, not the elastic value; an empty
                // list gives NaN.
                if (stresses.Any())
                    return stresses.Select(s => s.Item2.Item1).Max();

                return double.NaN;
            }
        }

        /// <summary>
        /// Returns minimal stress or NaN.
        /// </summary>
        public double MinStress
        {
            get
            {
                if (stresses.Any())
                    return stresses.Select(s => s.Item2.Item1).Min();

                return double.NaN;
            }
        }

        /// <summary>
        /// Adds stress. Stress is inserted according to the position.
        /// </summary>
        /// <param name="point">point</param>
        /// <param name="stress">stress</param>
        public void AddStress(ITendonPoint3D point, double stress, double elastic = double.NaN)
        {
            int index = -1;

            // Finds the first stored point whose position is greater than the new one, using a
            // 1e-10 tolerance. Inserting before it keeps the list sorted, and a point at an
            // already stored position goes after the existing ones. For example, positions 0, 2, 4
            // and a new 2 give 0, 2, 2 (new), 4.
            for (int i = 0; i < stresses.Count; i++)
            {
                var p = stresses[i].Item1;
                if (Extension.IsLesser(point.Position, p.Position, 1e-10))
                {
                    index = i;
                    break;
                }
            }

            var tmp1 = new Tuple<double, double>(stress, elastic);
            var tmp2 = new Tuple<ITendonPoint3D, Tuple<double, double>>(point, tmp1);

            // No greater position was found, so the point belongs at the end; this also covers the
            // empty list.
            if (index < 0)
                stresses.Add(tmp2);
            else
                stresses.Insert(index, tmp2);
        }

        /// <summary>
        /// Returns stress in defined point (position). If there isn't interpoint stress, it's an approximation is calculated.
        /// </summary>
        /// <param name="point">point</param>
        /// <returns>stress</returns>
        public Tuple<double, double> GetStress(double point)
        {
            if (!stresses.Any())
                return new Tuple<double, double>(double.NaN, double.NaN);

            //find interval: point between exist stresses

            for (int i = 0; i < stresses.Count; i++)
            {
                var p = stresses[i].Item1;

                // When the first two points share a position, a query at that position returns the
                // second entry; anywhere else, an exact match returns its own entry.
                if (Extension.IsEqual(point, p.Position, 1e-10))
                    if (i == 0 && stresses.Count > 1 && Extension.IsZero(stresses[1].Item1.Position - stresses[0].Item1.Position, 1e-9))
                        return stresses[1].Item2;
                    else
                        return stresses[i].Item2;

                // The query lies strictly inside an interval. For points 0 with stress 100 and 2
                // with stress 80, a query at 0.5 gives 100 + 0.25 * (80 - 100) = 95.
                if (i < stresses.Count - 1 && Extension.IsGreater(point, p.Position, 1e-10)
                    && Extension.IsLesser(point, stresses[i + 1].Item1.Position, 1e-10))
                {
                    var range = stresses[i + 1].Item1.Position - p.Position;

                    var tmpv = stresses[i + 1].Item2.Item1 - stresses[i].Item2.Item1;
                    var tmpv2 = stresses[i + 1].Item2.Item2 - stresses[i].Item2.Item2;

                    return new Tuple<double, double>(stresses[i].Item2.Item1 + (((point - p.Position)/ range) * tmpv), stresses[i].Item2.Item2 + (((point - p.Position) / range) * tmpv2));
                }
            }

            //before first point? linear interpolation

            if (Extension.IsLesser(point, stresses[0].Item1.Position, 1e-10))
            {
                // A single point returns its own values for any query outside it.
                if (stresses.Count == 1)
                    return stresses[0].Item2;

                var range = stresses[1].Item1.Position - stresses[0].Item1.Position;

                // When the first two points coincide there is no slope, so the second entry is
                // returned.
                if (Extension.IsZero(range, 1e-9))
                    return stresses[1].Item2;

                var tmpv = stresses[1].Item2.Item1 - stresses[0].Item2.Item1;
                var tmpv2 = stresses[1].Item2.Item2 - stresses[0].Item2.Item2;

                // Extrapolates along the line through the first two points: for 1 → 100 and 3 →
                // 80, a query at 0 gives 100 - 0.5 * (80 - 100) = 110.
                return new Tuple<double, double>(stresses[0].Item2.Item1 - (((stresses[0].Item1.Position - point) / range) * tmpv), stresses[0].Item2.Item2 - (((stresses[0].Item1.Position - point) / range) * tmpv2));
            }

            //beyond last point? linear interpolation

            if (Extension.IsGreater(point, stresses[stresses.Count - 1].Item1.Position, 1e-10))
            {
                if (stresses.Count == 1)
                    return stresses[0].Item2;

                var range = stresses[stresses.Count - 1].Item1.Position - stresses[stresses.Count - 2].Item1.Position;

                // When the last two points share a position there is no slope, so the next-to-last
                // entry is returned.
                if (Extension.IsZero(range, 1e-9))
                    return stresses[stresses.Count - 2].Item2;

                var tmpv = stresses[stresses.Count - 1].Item2.Item1 - stresses[stresses.Count - 2].Item2.Item1;
                var tmpv2 = stresses[stresses.Count - 1].Item2.Item2 - stresses[stresses.Count - 2].Item2.Item2;

                // Extrapolates along the line through the last two points: for 1 → 100 and 3 → 80,
                // a query at 4 gives 80 + 0.5 * (80 - 100) = 70.
                return new Tuple<double, double>(stresses[stresses.Count - 1].Item2.Item1 + (((point - stresses[stresses.Count - 1].Item1.Position) / range) * tmpv), stresses[stresses.Count - 1].Item2.Item2 + (((point - stresses[stresses.Count - 1].Item1.Position) / range) * tmpv2));
            }

            // Reached when no exact, interval or outside branch matches the query.
            return new Tuple<double, double>(double.NaN, double.NaN);
        }

    }
}
