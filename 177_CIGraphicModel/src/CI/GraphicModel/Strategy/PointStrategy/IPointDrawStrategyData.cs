// Part of the graphic model that the 3D renderer reads. The renderer (the 3D viewer) is not rebuilt:
// these types keep what the parts give them so the parts' code runs; nothing is drawn to a screen.
using System;
using System.Windows.Media;
using CI.Geometry3D;

namespace CI.GraphicModel.Strategy.PointStrategy
{
  /// <summary>
  /// What a presenter hands the renderer to draw a symbol at a point: where, in which local axes,
  /// how far moved, turned (radians) and scaled, in which colour and with which label.
  /// </summary>
  public interface IPointDrawStrategyData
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
    IPoint3D Point { get; }
    Vector3D LocalX { get; }
    Vector3D LocalY { get; }
    double OffsetX { get; }
    double OffsetY { get; }
    double OffsetZ { get; }
    double RotationX { get; }
    double RotationY { get; }
    double RotationZ { get; }
    double ScaleXYZ { get; }
  }
}
