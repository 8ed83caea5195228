// Part of the graphic model that the 3D renderer reads. The renderer (the 3D viewer) is not rebuilt:
// these types keep what the parts give them so the parts' code runs; nothing is drawn to a screen.
using System;
using System.Windows.Media;

namespace CI.GraphicModel
{
  /// <summary>
  /// What every presenter hands the renderer: the strategy that draws it, its identity and
  /// selection, its colour and the font and colours of its label.
  /// </summary>
  public interface IDrawStrategyData
  {
    Enum TypeStrategy { get; }
    int UniqueID { get; }
    bool IsSelected { get; }
    Color Color { get; }
    string Label { get; }
    string FontFamilyName { get; }
    float FontSize { get; }
    bool FillLabelBackGround { get; }
    Color LabelColor { get; }
    Color LabelBackgroundColor { get; }
  }
}
