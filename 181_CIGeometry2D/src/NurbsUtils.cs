using System;
using System.Windows;

namespace CI.Geometry2D
{
    /// <summary>
    /// Crossings of straight lines and segments in the plane, each given by a point and a direction vector.
    /// </summary>
    public static class NurbsUtils
    {
        /// <summary>
        /// The crossing of the line through <paramref name="point1"/> along <paramref name="vector1"/> with the
        /// line through <paramref name="point2"/> along <paramref name="vector2"/>; parallel lines give a point
        /// of NaN coordinates.
        /// </summary>
        public static Point IntersectLines(Point point1, Vector vector1, Point point2, Vector vector2)
        {
            double denominator = Vector.CrossProduct(vector1, vector2);
            if (global::System.Math.Abs(denominator) < 1e-12)
            {
                return new Point(double.NaN, double.NaN);
            }

            double t = Vector.CrossProduct(point2 - point1, vector2) / denominator;
            return point1 + (t * vector1);
        }

        /// <summary>
        /// Whether the segment from <paramref name="point1"/> to point1 + <paramref name="vector1"/> crosses the
        /// segment from <paramref name="point2"/> to point2 + <paramref name="vector2"/>, the ends included within
        /// <paramref name="tolerance"/> (a fraction of each segment); on a crossing, <paramref name="intersection"/>
        /// gets the crossing point.
        /// </summary>
        public static IntersectionInfo IntersectGeom2D(Point point1, Vector vector1, Point point2, Vector vector2, ref Point intersection, double tolerance)
        {
            double denominator = Vector.CrossProduct(vector1, vector2);
            if (global::System.Math.Abs(denominator) <= tolerance * vector1.Length * vector2.Length || vector1.Length == 0.0 || vector2.Length == 0.0)
            {
                return IntersectionInfo.Parallel;
            }

            Vector between = point2 - point1;
            double t = Vector.CrossProduct(between, vector2) / denominator;
            double s = Vector.CrossProduct(between, vector1) / denominator;
            if (t < -tolerance || t > 1.0 + tolerance || s < -tolerance || s > 1.0 + tolerance)
            {
                return IntersectionInfo.NoIntersection;
            }

            intersection = point1 + (t * vector1);
            return IntersectionInfo.Intersection;
        }
    }
}
