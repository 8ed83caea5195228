namespace GALVENO.UI.Geometry
{
  /// <summary>
  /// The origin that the coordinates of an opening are given from.
  /// </summary>
  public enum CoordType
  {
    /// <summary>
    /// The centre of gravity of the cross-section.
    /// </summary>
    CenterOfGravity,

    /// <summary>
    /// A vertex of the cross-section's outline.
    /// </summary>
    CssVertex,
  }
}
