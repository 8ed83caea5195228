// Part of the graphic model that the 3D renderer reads. The renderer (the 3D viewer) is not rebuilt:
// these types keep what the parts give them so the parts' code runs; nothing is drawn to a screen.
using System;
using System.Windows.Media;
using CI.Geometry3D;

namespace CI.GraphicModel.Strategy.RegionStrategy
{
  /// <summary>
  /// What a presenter hands the renderer to draw a region with a thickness: its outline, where the
  /// thickness lies, how far it is moved and scaled, its colour, its label and its nodes' labels.
  /// </summary>
  public interface ICompleteDrawStrategyData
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
    IRegion3D Region { get; }
    double Thickness { get; }
    Alignment Alignment { get; }
    double OffsetX { get; }
    double OffsetY { get; }
    double OffsetZ { get; }
    double ScaleXYZ { get; }
    bool DrawNodeLabels { get; }
    int NodesCount { get; }
    IPoint3D GetNode(int nodeIndex);
    string GetNodeLabel(int nodeIndex);
  }
}
