namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A part that a weld can join (plate, beam).
  /// </summary>
  public interface IWeldable : IConnectionPart
  {
    double Thickness { get; set; }
  }
}
