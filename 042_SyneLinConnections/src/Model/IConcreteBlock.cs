using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Concrete block under a base plate: its outline in the top plane (LCS) and its depth below.
  /// </summary>
  public interface IConcreteBlock : IConnectionPart
  {
    IRegion3D Geometry { get; set; }

    double Depth { get; set; }
  }
}
