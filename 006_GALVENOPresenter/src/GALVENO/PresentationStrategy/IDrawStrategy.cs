// The draw strategies of the 3D renderer. The renderer (the 3D viewer) is not rebuilt: a strategy
// turns what a presenter hands it into a draw entity that keeps the presenter's data, so the
// presenters' code runs; nothing is drawn to a screen.
using CI.GraphicModel;

namespace GALVENO.PresentationStrategy
{
  /// <summary>
  /// Builds the draw entity of one presenter's data.
  /// </summary>
  public interface IDrawStrategy
  {
    IDrawEntity BuildDrawElement(object data);
  }
}
