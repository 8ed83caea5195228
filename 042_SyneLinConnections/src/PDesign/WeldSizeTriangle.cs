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
    Leg,

    // Values that files of another version name (InitializeOperationTools): appended, so stored numbers keep theirs.
    Standard = 2,
    Diagonal = 3
  }
}
