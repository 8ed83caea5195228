namespace SyneLin.Connections.PDesign
{
  /// <summary>
  /// Method of the weld size specification
  /// </summary>
  public enum WeldSizeTriangle
  {
    /// <summary>
    /// throat size is considered
    /// </summary>
    Throat, 

    /// <summary>
    /// leg size is considered
    /// </summary>
    Leg
  }
}
