using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// One of a plate's planes (centre, upper, lower); a cut can use it as its cutting plane.
  /// </summary>
  public class PlateSurface : Plane3D
  {
  }
}
