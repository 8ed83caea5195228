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
    Resistance
  }
}
