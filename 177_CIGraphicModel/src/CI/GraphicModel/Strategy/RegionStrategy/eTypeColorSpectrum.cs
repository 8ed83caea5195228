namespace CI.GraphicModel.Strategy.RegionStrategy
{
  /// <summary>
  /// The colour scale of a set of isobands, from the lowest band to the highest.
  /// </summary>
  public enum eTypeColorSpectrum
  {
    /// <summary>Blue through cyan, green and yellow to red.</summary>
    RedBlue,

    /// <summary>Blue through white to red: negative values blue, positive values red.</summary>
    RedBlueColour,

    /// <summary>Violet through blue, green and yellow to red.</summary>
    Rainbow,
  }
}
