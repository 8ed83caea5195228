namespace GALVENO.Graph2D
{
  /// <summary>
  /// Functions
  /// </summary>
  public enum FunctionExtreme
  {
    /// <summary>
    /// Extremes of several functions are labelled as one common set.
    /// </summary>
    Together,
    /// <summary>
    /// Each function gets its own extremes.
    /// </summary>
    Separately
  }
}
