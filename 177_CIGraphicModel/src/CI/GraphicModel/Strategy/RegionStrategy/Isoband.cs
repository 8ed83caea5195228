using System.Collections.Generic;
using System.Windows.Media;
using CI.Geometry3D;

namespace CI.GraphicModel.Strategy.RegionStrategy
{
  /// <summary>
  /// One band of values [MinValue, MaxValue] with its colour and the closed outlines of the mesh
  /// parts whose values fall in it.
  /// </summary>
  public class Isoband
  {
    public Isoband(int inx)
    {
      Inx = inx;
    }

    /// <summary>The index of the band, counted from the lowest.</summary>
    public int Inx { get; set; }

    public Color Color { get; set; }

    public double MinValue { get; set; }

    public double MaxValue { get; set; }

    /// <summary>The closed outlines of the band.</summary>
    public IList<IPolyLine3D> BaseBands { get; } = new List<IPolyLine3D>();

    /// <summary>True when the value lies in the band.</summary>
    public bool Contains(double value) => value >= MinValue && value <= MaxValue;
  }
}
