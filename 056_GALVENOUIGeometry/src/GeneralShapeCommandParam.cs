namespace GALVENO.UI.Geometry
{
  /// <summary>
  /// The actions of the general shape editors' command.
  /// </summary>
  public enum GeneralShapeCommandParam
  {
    /// <summary>
    /// Reads the shape's points from a file.
    /// </summary>
    Import,

    /// <summary>
    /// Moves the shape so that its centre of gravity lies at the origin.
    /// </summary>
    ShiftShape,
  }
}
