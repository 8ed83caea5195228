namespace GALVENO.Graph2D
{
  /// <summary>
  /// Level
  /// </summary>
  public enum ZeroLevel
  {
    /// <summary>
    /// Absolute keeps the zero line at value zero; Relative places it relative to the plotted data.
    /// </summary>
    Absolute, Relative,
    // Values that 005's graph classes of another version name, after the enum's own.
    None, Left
  }
  /// <summary>
  /// Legend types
  /// </summary>
  public enum LegendType
  {
    /// <summary>
    /// Direction in which legend entries are laid out.
    /// </summary>
    Horizontal, Vertical
  }
  /// <summary>
  /// Hatching - NoHatch, ExtremeHatch, AllHatch
  /// </summary>
  public enum TypeHatch
  {
    /// <summary>
    /// Order matches increasing coverage: none, extremes only, all.
    /// </summary>
    NoHatch, ExtremeHatch, AllHatch,
    // Values that 005's graph classes of another version name, after the enum's own.
    NonHatch, None
  }
  /// <summary>
  /// Stationing - NoStationing, ExtremeStationing, AllStationing, SelectedStationing
  /// </summary>
  public enum TypeStationing
  {
    /// <summary>
    /// SelectedStationing adds a user-chosen set to the extreme and all options.
    /// </summary>
    NoStationing, ExtremeStationing, AllStationing, SelectedStationing,
    // A value that 005's graph classes of another version name, after the enum's own.
    None
  }

}
