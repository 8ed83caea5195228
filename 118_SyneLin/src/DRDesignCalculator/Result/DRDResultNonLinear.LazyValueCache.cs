namespace SyneLin.DRDesignCalculator.Result
{
    using AnalysisModel;
    using CI.Geometry2D;
    using SyneLin.DRDesign;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    /// <summary>
    /// Represent Nonlinear calculation result.
    /// </summary>
    public partial class DRDResultNonLinear : DRDResult, IDRDResultNonLinear
    {
        /// <summary>
        /// Internal class - containing cached results of tendons descretization.
        /// </summary>
        private partial class LazyValueCache
        {
            /// <summary>
            /// Registers one element of a tendon and the outline it uses. The outline id is
            /// separate from tendon.Id, and many elements may share one outline. An element can be
            /// registered only once: a second registration throws at the last step, after the
            /// element set has already been updated.
            /// </summary>
            internal void RegisterElement(ITendon2D tendon, IFemElement1D elem, IList<Point> polygon, int tendonId)
            {
                HashSet<int> elementIds;
                // The first element of a tendon creates its set. The set ignores duplicate element
                // ids.
                if (!reinforcementElementIds.TryGetValue(tendon.Id, out elementIds))
                {
                    elementIds = new HashSet<int>();
                    reinforcementElementIds.Add(tendon.Id, elementIds);
                }

                elementIds.Add(elem.Id);

                // The first polygon given for an outline id is kept. Later polygons with the same
                // id are ignored.
                if (!indexPolygons.ContainsKey(tendonId))
                {
                    indexPolygons.Add(tendonId, polygon.Select(p => new Point(p.X, p.Y)).ToCiPolygon2D());
                }

                elementPolygonIndex.Add(elem.Id, tendonId);
            }

            /// <summary>
            /// Returns discretized tendon containig the point.
            /// </summary>
            /// <param name="elem">Element containing the tendon.</param>
            /// <returns>The discretized tendon.</returns>
            internal IPolygon2D GetPolygonForElement(IFemElement1D elem)
            {
                // Returns null if the element was never registered or its outline id has no
                // polygon.
                if (elementPolygonIndex.TryGetValue(elem.Id, out int tendonId))
                {
                    if (indexPolygons.TryGetValue(tendonId, out IPolygon2D disretizedTendon))
                    {
                        return disretizedTendon;
                    }
                }

                return null;
            }

            /// <summary>
            /// Returns dictionary of discretized tendon containig the point.
            /// </summary>
            /// <param name="tendon">The tendon.</param>
            /// <returns>Dictionary of discretized tendons. Key is element id, value discretized tendon polygon .</returns>
            internal IDictionary<int, IPolygon2D> GetPolygonsByTendon(ITendon2D tendon)
            {
                var discretizedTendons = new Dictionary<int, IPolygon2D>();
                if (reinforcementElementIds.TryGetValue(tendon.Id, out var elementIds))
                {
                    foreach (int elementId in elementIds)
                    {
                        // Elements whose outline id has no polygon are left out of the result.
                        if (elementPolygonIndex.TryGetValue(elementId, out int tendonId) &&
                            indexPolygons.TryGetValue(tendonId, out IPolygon2D discretizedTendon))
                        {
                            discretizedTendons[elementId] = discretizedTendon;
                        }
                    }
                }

                return discretizedTendons;
            }

            /// <summary>
            /// Maps each element id of the tendon to its outline id. The result is empty for an
            /// unknown tendon. Add cannot collide because the element ids come from a set.
            /// </summary>
            internal IDictionary<int, int> GetIndexesByTendon(ITendon2D tendon)
            {
                var elementsIds = new Dictionary<int, int>();
                if (reinforcementElementIds.TryGetValue(tendon.Id, out var elementIds))
                {
                    foreach (int elementId in elementIds)
                    {
                        if (elementPolygonIndex.TryGetValue(elementId, out int tendonId))
                        {
                            elementsIds.Add(elementId, tendonId);
                        }
                    }
                }

                return elementsIds;
            }

            /// <summary>
            /// Returns discretized tendon by its id.
            /// </summary>
            /// <param name="tendonId">Discretized tendon id.</param>
            /// <returns>Discrtized tendon.</returns>
            internal IPolygon2D GetPolygonByIndex(int tendonId)
            {
                IPolygon2D polygon;
                if (indexPolygons.TryGetValue(tendonId, out polygon))
                {
                    return polygon;
                }

                return null;
            }

            /// <summary>
            /// Returns true if the tendon was discretized.
            /// </summary>
            /// <param name="tendon">Tendon to be tested.</param>
            /// <returns>True if the tendon was discretized.</returns>
            internal bool ContainsTendon(ITendon2D tendon)
            {
                // True once any element of the tendon has been registered.
                return reinforcementElementIds.ContainsKey(tendon.Id);
            }
        }
    }
}
