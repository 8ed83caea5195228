using CI.Geometry2D;
using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Tolerances for geometric comparisons; ParallelPlateCheckLimit 1.7453292519057202e-05 is 0.001
  /// degree expressed in radians. Changing these values changes which parts count as overlapping,
  /// parallel or coincident.
  /// </summary>
  public static class ConnectionConstants
  {
    /// <summary>
    /// Maximal overlapping of the solid pecesi wher they are not consider to be overapped 
    /// </summary>
    public const double WeldOverlapCheckLimit = 0.0001;

    /// <summary>
    /// Minimal angle between surface normals where the surfaces are considered to be parallel
    /// </summary>
    public const double ParallelPlateCheckLimit = 1.7453292519057202e-05;

    /// <summary>
    /// Minimal distance between points where the points are consider to be the same
    /// </summary>
    public const double PointPositionCheckLimit = 0.001;

    /// <summary>
    /// Minimal angle between linesearther the two lines are consider to be parallel
    /// </summary>
    public const double ParallelLineCheckLimit = 0.01;

    /// <summary>
    /// Maximal angle between vectors where they are consider to be perpendicular
    /// </summary>
    public const double PerpendicularCheckLimit = 0.0001;
  }
}
