namespace SyneLin.Connections
{
  /// <summary>
  /// The new data of a weld whose parts were adapted.
  /// </summary>
  public class WeldUpdateParam
  {
  }
}
