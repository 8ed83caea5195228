using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// The lines of a weld: Line1 on the first connected part, Line2 on the second, and the edge
  /// of the plate the weld is related to.
  /// </summary>
  public interface IWeldGeometry
  {
    IPolyLine3D Line1 { get; set; }

    IPolyLine3D Line2 { get; set; }

    ISegment3D RelatedPltEdge { get; set; }
  }
}
