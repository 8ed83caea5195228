namespace CI.Geometry2D
{
    /// <summary>
    /// How two segments, each given by a start point and a vector, meet (<see cref="NurbsUtils.IntersectGeom2D"/>).
    /// </summary>
    public enum IntersectionInfo
    {
        /// <summary>The lines cross outside one of the segments.</summary>
        NoIntersection,

        /// <summary>The segments cross; the crossing point is given.</summary>
        Intersection,

        /// <summary>The segments are parallel (or one of them has no length).</summary>
        Parallel,
    }
}
