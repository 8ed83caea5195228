// Part of the graphic model that the 3D renderer reads. The renderer (the 3D viewer) is not rebuilt:
// these types keep what the parts give them so the parts' code runs; nothing is drawn to a screen.
using System;
using System.Windows.Media;

namespace CI.GraphicModel.Strategy.SegmentStrategy
{
  /// <summary>
  /// What a presenter hands the renderer to draw a dimension line: its label and text height, how
  /// far the line stands off the measured points and how far the extension lines stand off them.
  /// </summary>
  public interface IDimensionDrawStrategyData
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
    double TextHeight { get; }
    double DimensionOffset { get; }
    double ExtensionLineOffset { get; }
  }
}
