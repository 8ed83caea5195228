namespace SyneLin.Connections.PDesign
{
  /// <summary>
  /// Shear is the zero member and therefore the default value.
  /// </summary>
  public enum WeldLoadType
  {
    Shear, Normal, Inhereted
  }
}
