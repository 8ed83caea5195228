using Color = System.Windows.Media.Color;

namespace CI.SceneDrw2D
{
  /// <summary>
  /// Colour helpers of the scene's pens and texts.
  /// </summary>
  public static class ColorExtension
  {
    /// <summary>
    /// The colour moved towards white by the amount (0 unchanged, 1 white); the alpha stays.
    /// </summary>
    public static Color Lighten(this Color color, double amount)
    {
      double a = amount < 0 ? 0 : amount > 1 ? 1 : amount;
      return Color.FromArgb(color.A, Lighten(color.R, a), Lighten(color.G, a), Lighten(color.B, a));
    }

    private static byte Lighten(byte channel, double amount) => (byte)System.Math.Round(channel + ((255 - channel) * amount));
  }
}
