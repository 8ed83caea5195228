using System.Collections.Generic;

namespace SyneLin.GeometricItems
{
    /// <summary>
    /// One segment of a polyline: its kind and its coordinates, the end point (x, y) and, for the
    /// kinds that need it, a value (an arc's or a parabola's parameter, or a value carried by the
    /// point).
    /// </summary>
    public class Segment
    {
        public SegmentType Type { get; set; }

        /// <summary>Gets or sets x, y and the optional value.</summary>
        public IList<double> Coordinates { get; set; }

        /// <summary>Creates the start point of a polyline at (x, y) carrying the value.</summary>
        public static Segment StartPoint(double x, double y, double value)
        {
            return new Segment { Type = SegmentType.Point, Coordinates = new List<double> { x, y, value } };
        }

        /// <summary>Creates a straight segment to (x, y) carrying the value.</summary>
        public static Segment LineSegment(double x, double y, double value)
        {
            return new Segment { Type = SegmentType.Straight, Coordinates = new List<double> { x, y, value } };
        }
    }
}
