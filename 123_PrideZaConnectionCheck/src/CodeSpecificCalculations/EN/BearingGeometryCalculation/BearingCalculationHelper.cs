using CI.Geometry3D;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.EN.BearingGeometryCalculation
{
    public static class BearingCalculationHelper
    {
        /// <summary>
        /// Gets discrete polyline representing an ellipse
        /// </summary>
        /// <param name="lcsMatrix">Local coordinate system for the polyline</param>
        /// <param name="radiusA">Major semi axis</param>
        /// <param name="radiusB">Minor semi axis</param>
        /// <param name="discretizationAngleInDeg">Angle for discretization in deg</param>
        /// <returns></returns>
        public static IPolyLine3D GetDiscreteEllipsePolyline(IMatrix44 lcsMatrix, double radiusA, double radiusB,
            double discretizationAngleInDeg = 10)
        {
            // Calculate the angle increment based on the desired number of points
            double angleIncrement = discretizationAngleInDeg * Math.PI / 180.0;
            // Ceiling ensures a full turn even when the step doesn't divide 360: 7° gives 52
            // points, though the last gap is then only 4°.
            int points = (int)Math.Ceiling(360.0 / discretizationAngleInDeg);

            IList<IPoint3D> pointEllipsePolyline = new List<IPoint3D>();
            // Points start at angle zero on the major axis end and never repeat it, so the closing
            // segment is added below.
            for (int i = 0; i < points; i++)
            {
                // Get local coordinates of ellipse polyline
                var lcsX = radiusA * Math.Cos(i * angleIncrement);
                // Z stays zero, so the ellipse lies in the XY plane of lcsMatrix before
                // transformation.
                var lcsY = radiusB * Math.Sin(i * angleIncrement);
                var lcsPt = new Point3D(lcsX, lcsY, 0);
                // Transform to GCS
                pointEllipsePolyline.Add(lcsMatrix.TransformToGCS(lcsPt));
            }
            
            // Add segments from points
            IList<ISegment3D> segments = new List<ISegment3D>();
            // The last point links back to the first, giving a closed polyline with as many
            // segments as points.
            for (int i = 0; i < pointEllipsePolyline.Count; i++)
            {
                // Wrap to index zero closes the ellipse.
                var secondIndex = i == pointEllipsePolyline.Count - 1 ? 0 : i + 1;
                segments.Add(new LineSegment3D(pointEllipsePolyline[i], pointEllipsePolyline[secondIndex]));
            }

            // Return the polyline
            return new PolyLine3D(segments);
        }
    }
}
