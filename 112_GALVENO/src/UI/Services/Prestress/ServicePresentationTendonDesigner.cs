/*
 * Builds tendon results for a chosen scope of tendons and prepares line and point loads for the
 * tendon designer view model. Each tendon is paired with pretensioned calculation data from
 * whichever design member lists it. Loads are kept only when they sit on a known 1D member, and
 * each kept load is then converted for a load direction. The results and loads come from
 * iterators, so each is produced only when the caller enumerates it. The file also declares the
 * internal-force types for the two graph planes and a point comparer that allows a small tolerance
 * for stationing.
 */
namespace GALVENO.UI.Services.Prestress
{
    using CI.Common;
    using CI.Geometry3D;
    using GALVENO.Prestress.TendonDesignerProject;
    using GALVENO.Services.Prestress;
    using GALVENO.StructModel.Loading;
    using GALVENO.StructModel.Structure;
    using GALVENO.UI.Common;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using static GALVENO.UI.Services.Prestress.TendonDesignerResultViewModel;

    public partial class TendonDesignerViewModel : NotifyPropertyChangedImpl, IServiceViewModel
    {
        #region Input graph Internal forces graph
        /// <summary>
        /// Internal force type for Mz, Vy
        /// </summary>
        public enum InternalForcesTypeXY
        {
            /// <summary>
            /// Vy
            /// </summary>
            Vy = 0,

            /// <summary>
            /// Mz
            /// </summary>
            Mz
        }

        /// <summary>
        /// Internal force type for N, Vz, Mx, My
        /// </summary>
        public enum InternalForcesTypeXZ
        {
            /// <summary>
            /// N
            /// </summary>
            N = 0,

            /// <summary>
            /// Vz
            /// </summary>
            Vz,

            /// <summary>
            /// Mx
            /// </summary>
            Mx,

            /// <summary>
            /// My
            /// </summary>
            My
        }

        #endregion

        /// <summary>
        /// Selected gives at most one tendon. Lcp keeps the tendons that share the active tendon's
        /// load case. AllInProject gathers the tendons of every design member's prestressed
        /// attribute. Any other type takes all tendons in the list.
        /// </summary>
        private IEnumerable<ITendonResult> ToTendonResult(TendonResultType type, bool continuous = false)
        {
            IEnumerable<ITendon> tendons;
            switch (type)
            {
                case TendonResultType.Selected:
                    var active = Tendons.ActualTendon;
                    if (active != null)
                    {
                        tendons = new ITendon[] { active.Tendon };
                    }
                    else
                    {
                        tendons = new ITendon[0];
                    }

                    break;
                case TendonResultType.Lcp:
                    var activeLc = this.ActualTendon.LoadCase;
                    // The Where filter is lazy, so it compares against activeLc, which is captured
                    // here, only when the tendons are enumerated below.
                    tendons = this.Tendons.Select(t => t.Tendon).Where(t => (t.LoadCase == activeLc));
                    break;
                case TendonResultType.AllInProject:
                    tendons = new ITendon[0];
                    foreach (var d in this.DesignMembers)
                    {
                        // Each Concat wraps the previous sequence, so the attributes' tendon
                        // collections are read only when the tendons are enumerated.
                        tendons = tendons.Concat(d.PrestressedAttribute.Tendons);
                    }

                    break;
                default:
                    tendons = this.Tendons.Select(t => t.Tendon);
                    break;
            }

            // The members are fetched once and searched again for every tendon, so the work grows
            // with the number of tendons times the number of members.
            var members = this.Project.ContainerStorage.GetContainer<CI.Common.CheckMember.IDesignMember>().GetElements().Values;

            foreach (var tnd in tendons)
            {
                // If no member's attribute contains the tendon, calc stays null and GetResult
                // receives null calculation data.
                IPretensionedCalculationData calc = null;
                foreach (var member in members)
                {
                    var prData = PrestressedDesignMemberTools.GetPrestressedAttribute(null, member, false);
                    if (prData != null && prData.Tendons.Contains(tnd))
                    {
                        calc = prData.GetPretensionedCalculationData(tnd, this.Project.ConcreteSetup, this.Project.ProjectConcreteCalcData);
                        // The first member whose attribute lists the tendon supplies the data, and
                        // any later members are not checked.
                        break;
                    }
                }

                var result = this.TendonResults.GetResult(tnd, calc, null, false, continuous);
                yield return result;
            }
        }

        /// <summary>
        /// Loads whose polyline matches no member are dropped. The last matched member is cached,
        /// so a run of loads on the same polyline searches the members only once.
        /// </summary>
        private static IEnumerable<ILoadOnLine> Transform(IEnumerable<ILoadOnLine> load, LoadDirection dir, IEnumerable<IMember1D> members, ILoadingItemFactory lf)
        {
            IMember1D lastMember = null;
            foreach (var l in load)
            {
                if (lastMember == null || lastMember.Geometry != l.GeometryPolyLine)
                {
                    lastMember = members.FirstOrDefault(m => m.Geometry == l.GeometryPolyLine);
                    if (lastMember == null)
                    {
                        continue;
                    }
                }

                var ll = Transform(l, dir, lastMember, lf);
                yield return ll;
            }
        }

        private static IEnumerable<ILoadInPoint> Transform(IEnumerable<ILoadInPoint> load, LoadDirection dir, IEnumerable<IMember1D> members, ILoadingItemFactory lf)
        {
            IMember1D lastMember = null;
            foreach (var l in load)
            {
                // Only point loads placed on a polyline can be tied to a member, so loads with any
                // other geometry are skipped.
                if (!(l.Geometry is IPointOnLine p))
                {
                    continue;
                }

                if (lastMember == null || lastMember.Geometry != p.PolyLine)
                {
                    lastMember = members.FirstOrDefault(m => m.Geometry == p.PolyLine);
                    if (lastMember == null)
                    {
                        continue;
                    }
                }

                var ll = Transform(l, dir, lastMember, lf);
                yield return ll;
            }
        }
    }

    /// <summary>
    /// Two points are equal when both X and Y agree within 0.001. For example, (10.0, 2.0) matches
    /// (10.0004, 2.0) but not (10.002, 2.0).
    /// </summary>
    public class StationingCompare : IEqualityComparer<Point>
    {
        bool IEqualityComparer<Point>.Equals(Point x, Point y)
        {
            if (!x.X.IsEqual(y.X, 0.001))
            {
                return false;
            }

            if (!x.Y.IsEqual(y.Y, 0.001))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Every point goes into the same hash bucket, so hashed lookups fall back to comparing
        /// points one by one with Equals.
        /// </summary>
        int IEqualityComparer<Point>.GetHashCode(Point obj)
        {
            // Equality uses a tolerance, so a constant keeps equal points together.
            return 0;
        }
    }
}
