// Part of the graphic model that the 3D renderer reads. The renderer (the 3D viewer) is not rebuilt:
// these types keep what the parts give them so the parts' code runs; nothing is drawn to a screen.
using System;
using System.Windows.Media;

namespace CI.GraphicModel.Strategy.SegmentStrategy
{
  /// <summary>
  /// What a presenter hands the renderer to draw a segment with a label.
  /// </summary>
  public interface ISegmentDrawStrategyData
  {
    Enum TypeStrategy { get; }
    int UniqueID { get; }
    bool IsSelected { get; }
    LinePattern LineStyle { get; set; }
    float LineThickness { get; set; }
    Color Color { get; set; }
    string Label { get; }
    string FontFamilyName { get; }
    float FontSize { get; }
    bool FillLabelBackGround { get; }
    Color LabelColor { get; }
    Color LabelBackgroundColor { get; }
  }
}
