namespace CssModeler.PlugIn
{
  /// <summary>
  /// The wrapper collections of the editor; each is registered in the wrappers' context under its name.
  /// </summary>
  public enum DataType
  {
    InternalForces
  }
}
