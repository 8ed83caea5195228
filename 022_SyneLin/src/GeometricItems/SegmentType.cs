namespace SyneLin.GeometricItems
{
    /// <summary>
    /// The kind of a segment of a polyline: its start point, a straight line, a circular arc, a
    /// parabola (both through an extra value), or an arc given by two points.
    /// </summary>
    public enum SegmentType
    {
        Point,
        Straight,
        Arc,
        Parabola,
        Arc2,

        /// <summary>The start point, as 084's bar shape segments name it.</summary>
        Start = Point,

        /// <summary>A straight line, as 084's bar shape segments name it.</summary>
        Line = Straight,
    }
}
