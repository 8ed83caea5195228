namespace SyneLin.Connections.PDesign
{
  /// <summary>
  /// Thickness is the zero member and therefore the default value.
  /// </summary>
  public enum WeldDesignApproach
  {
    /// <summary>
    /// Thickness
    /// </summary>
    Thickness,
    /// <summary>
    /// Resistance
    /// </summary>
    Resistance,

    // Values that files of another version name (WeldStrategy): appended, so stored numbers keep theirs.
    Util100 = 2
  }
}
