using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// How the base plate of an anchor grid sits on the concrete, with the thickness of the mortar
  /// joint or of the gap.
  /// </summary>
  public interface IBasePlateContact
  {
    BasePlateContactType Type { get; }

    double Thickness { get; }
  }
}
