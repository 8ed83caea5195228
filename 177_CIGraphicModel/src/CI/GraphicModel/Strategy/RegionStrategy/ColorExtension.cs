using System.Windows.Media;

namespace CI.GraphicModel.Strategy.RegionStrategy
{
  /// <summary>
  /// Colour helpers of the isoband drawings.
  /// </summary>
  public static class ColorExtension
  {
    /// <summary>
    /// The colour with the opacity (0 transparent, 1 opaque) applied to its alpha.
    /// </summary>
    public static Color Opacity(this Color color, double opacity)
    {
      double o = opacity < 0 ? 0 : opacity > 1 ? 1 : opacity;
      return Color.FromArgb((byte)System.Math.Round(color.A * o), color.R, color.G, color.B);
    }
  }
}
