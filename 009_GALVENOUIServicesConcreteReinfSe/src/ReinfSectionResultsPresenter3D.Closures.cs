/*
 * Small nested classes of ReinfSectionResultsPresenter3D each hold some state and expose instance
 * methods that read it, so each method can serve as a predicate or distance function bound to that
 * state. SegmentEndpointFilter compares a segment's endpoint with its start or end point.
 * PointDistanceContext and AnchorDistanceContext measure how far a point lies from a fixed
 * reference. ComponentState tests section component models against a bar. The state has to be
 * assigned before the methods are called, since each call reads it.
 */
using System;
using System.Collections.Generic;
using App.Metadata;
using CI.Geometry2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using Point = System.Windows.Point;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter {
    public static partial class ReinfSectionResultsPresenter3D {
        #region Inner Subtype

        /// <summary>
        /// Tests whether the end of a segment lies at the start or end point.
        /// </summary>
        private sealed partial class SegmentEndpointFilter {
            internal bool IsEndNearEnd(ISegment2D segment) {
                // The segment's endpoint and the projected EndPoint count as equal when
                // PointComparer.AreNear finds them within 1e-05 of each other; IsSegmentEndNearEnd
                // performs the same test.
                return PointComparer.AreNear(SelfInstanceHolder17.GetEndpoint(segment), InstanceHolder0972.Project(EndPoint), 1e-05);
            }

            internal bool IsSegmentEndNearEnd(ISegment2D segment) {
                return PointComparer.AreNear(SelfInstanceHolder17.GetEndpoint(segment), InstanceHolder0972.Project(EndPoint), 1e-05);
            }

            internal bool IsSegmentEndNearStart(ISegment2D segment) {
                // This is the same tolerance test as the end-point checks, but against the
                // projected StartPoint.
                return PointComparer.AreNear(SelfInstanceHolder17.GetEndpoint(segment), InstanceHolder0972.Project(StartPoint), 1e-05);
            }
        }

        #endregion

        #region Inner Subtype

        /// <summary>
        /// Distances of points to the first point of a list or to a pivot.
        /// </summary>
        private sealed class PointDistanceContext {
            public IList<Point> Points;
            public Point Pivot;
            public Func<Point, double> DistanceMeasure;

            internal double DistanceToFirstPoint(Point point) {
                // Element 0 of Points is read on every call, so the reference follows any change
                // to the list's first element.
                return InstanceHolder1023.DistanceBetween(point, SelfInstanceHolder75.ElementAt(Points, 0));
            }

            internal double DistanceToPivot(Point point) {
                return InstanceHolder1023.DistanceBetween(point, Pivot);
            }
        }

        #endregion

        #region Inner Subtype

        /// <summary>
        /// Distance of points to an anchor point.
        /// </summary>
        private sealed class AnchorDistanceContext {
            public Point Anchor;

            internal double DistanceToAnchor(Point point) {
                return InstanceHolder1023.DistanceBetween(point, Anchor);
            }
        }

        #endregion

        #region Inner Subtype

        /// <summary>
        /// Finds the component model of a reinforcing bar.
        /// </summary>
        private sealed class ComponentState {
            public IReinfBarBase Bar;

            internal bool MatchesBarModel(ISectCompModel model) {
                // The kind check runs first, so GetBar is only asked for a bar on models of kind
                // ReinfBar; any other kind yields false.
                if (InstanceHolder31.GetCompModelKind(model) == CssCompModelAttribute.ReinfBar) {
                    return BarMatcher.Matches(SingletonHolder053.GetBar(model), Bar);
                }

                return false;
            }
        }

        #endregion
    }
}
