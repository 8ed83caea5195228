namespace SyneLin.Connections.PDesign
{
  /// <summary>
  /// Shear is the zero member and therefore the default value.
  /// </summary>
  public enum WeldLoadType
  {
    Shear, Normal, Inhereted,

    // Values that files of another version name (WeldStrategy): appended, so stored numbers keep theirs.
    Nominal = 3
  }
}
