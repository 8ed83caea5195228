namespace SyneLin.Connections.Model
{
  /// <summary>
  /// An edge of a beam segment that is supported at the segment's end.
  /// </summary>
  public class SupportedEdge
  {
  }
}
