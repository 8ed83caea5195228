namespace SyneLin.Connections.Model
{
  /// <summary>
  /// One step in the modification sequence of a beam's solids.
  /// </summary>
  public class SolidModification
  {
  }
}
