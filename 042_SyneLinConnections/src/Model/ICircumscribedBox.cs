using System.Collections.Generic;
using System.Windows.Media.Media3D;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;
using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Box described by its six faces and its minimum and maximum corner points.
  /// </summary>
  public interface ICircumscribedBox
  {
    IVirtualSurface TopSurface { get; }
    IVirtualSurface BottomSurface { get; }
    IVirtualSurface LeftSurface { get; }
    IVirtualSurface RightSurface { get; }
    IVirtualSurface FrontSurface { get; }
    IVirtualSurface BackSurface { get; }
    double Width { get; }
    double Height { get; }
    double Length { get; }

    IPoint3D MinimumValue { get; }
    IPoint3D MaximumValue { get; }
    /// <summary>
    /// Returns array of surfaces on the box that are crossed by ray starting at point and
    /// going in direction of direction vector
    /// </summary>
    /// <param name="point">The origin of the ray</param>
    /// <param name="direction">The direction of the ray</param>
    /// <returns>List of surfaces that intersect the ray defined by point and direction</returns>
    IVirtualSurface[] GetIntersectedSurfaces(Point3D point, Vector3D direction);
    /// <summary>
    /// Same query as the point and direction overload, with the ray given as a StraightLine.
    /// </summary>
    IVirtualSurface[] GetIntersectedSurfaces(StraightLine ray);
    /// <summary>
    /// Returns nothing, so the box itself is shifted by the vector.
    /// </summary>
    void Translate(Vector3D vect);
  }
}
