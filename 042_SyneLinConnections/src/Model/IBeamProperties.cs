namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Properties of a connected beam that the analysis and the scene read.
  /// </summary>
  public interface IBeamProperties
  {
    /// <summary>
    /// Which ends of the beam are supported: 1 the begin, 2 the end, 3 both.
    /// </summary>
    int SupportCode { get; }
  }
}
