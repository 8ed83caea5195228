/*
 * Gathers debug geometry for a 2D scene: 3D segments become one-segment 2D polylines stored with a
 * color and thickness, while point marks go straight onto a Scene2D. AddSegment and AddMark simply
 * drop Z, so callers pass geometry already expressed in the wanted plane; only AddPolylineAdvanced
 * projects through an LCS, either the constructor's one or an override.
 */
using CI.Geometry2D;
using CI.Geometry2D.Geom2DDebug;
using CI.Geometry3D;
using CI.SceneDrw2D;
using SyneLin.ConnectionCalculator;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace PrideZa.ConnectionCheck.GeometricCalculations.ShearForceEccentricity
{
    /// <summary>
    /// Used for flattening 3D primitives to 2D and drawing them in LCS.
    /// </summary>
    class SceneItemsHelper
    {
        /// <summary>
        /// Default projection for AddPolylineAdvanced; no other member reads it.
        /// </summary>
        IMatrix44 lcs;
        Scene2D scene2D;
        /// <summary>
        /// Polylines with their color and thickness, in call order; marks are not kept here.
        /// </summary>
        IList<SceneHelperItem> sceneItems = new List<SceneHelperItem>();

        public SceneItemsHelper(IMatrix44 lcs)
        {
            this.lcs = lcs;

            scene2D = new Scene2D();
        }

        public void AddPolyline(IPolyLine2D polyline2D, Color color, double thickness)
        {
            sceneItems.Add(new SceneHelperItem(polyline2D, color, thickness));
        }

        public void AddPolylineAdvanced(IPoint3D centerPoint, Vector3D rVec, Color color, double thickness, IMatrix44 overwriteLcs = null)
        {
            var rRayObject = new LineSegment3D(centerPoint, GeomOperation.Add(centerPoint, rVec));
            // Projects the ray from centerPoint to centerPoint plus rVec through overwriteLcs when
            // given, else the stored LCS; the start is then replaced by centerPoint's raw X and Y,
            // so only the end stays projected.
            IPolyLine2D convertedPolyLineObject = GeomOperation.ConvertTo2D(overwriteLcs ?? this.lcs, new PolyLine3D(new List<ISegment3D> { rRayObject }));

            //correct start point to helper segment
            convertedPolyLineObject.StartPoint = new IdaComPoint2D(centerPoint.X, centerPoint.Y);

            this.AddPolyline(convertedPolyLineObject, color, thickness);
        }

        public void AddSegment(ISegment3D segment, Color color, double thickness)
        {
            IPolyLine2D polyLineObject = ConvertTo2D(segment);
            sceneItems.Add(new SceneHelperItem(polyLineObject, color, thickness));
        }

        /// <summary>
        /// Drops Z with no transform and reads only the end points: (1,2,5) to (3,4,7) becomes
        /// (1,2) to (3,4).
        /// </summary>
        public static IPolyLine2D ConvertTo2D(ISegment3D segment3D)
        {
            IPolyLine2D polyLineObject = new PolyLine2D();
            polyLineObject.StartPoint = new IdaComPoint2D(segment3D.StartPoint.X, segment3D.StartPoint.Y);
            LineSegment2D lineSegmentObject = new LineSegment2D(new Point(segment3D.EndPoint.X, segment3D.EndPoint.Y));
            polyLineObject.Segments.Add(lineSegmentObject);
            return polyLineObject;
        }

        public void AddSegments(IList<ISegment3D> segments, Color color, double thickness)
        {
            if (segments.Count > 0)
            {
                foreach (var s in segments)
                {
                    this.AddSegment(s, color, thickness);
                }
            }
        }

        public void AddMark(IPoint3D point, Color color, Scene2D.MarkShape markShape = Scene2D.MarkShape.Cross, string tooltip = null)
        {
            Point point2D = new Point(point.X, point.Y);
            // Fixed mark size 0.02; the one color fills both color arguments, and Z is ignored.
            this.scene2D.AddMark(point2D, markShape, 0.02, color, color, null, tooltip);
        }

        public void Draw()
        {
        }
    }
}
