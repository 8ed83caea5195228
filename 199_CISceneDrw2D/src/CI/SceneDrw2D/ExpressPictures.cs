using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using CI.GiCL2D;
using Color = System.Windows.Media.Color;

namespace CI.SceneDrw2D
{
  /// <summary>
  /// Ready-made drawings. PaletteInfo draws the legend of a colour scale: a column of coloured
  /// boxes, the lowest value at the bottom, with the values at the box bounds on the right and
  /// the title and subtitle above. Text heights are those of Scene2D (negative: fixed on paper);
  /// the boxes are sized from the text height.
  /// </summary>
  public static class ExpressPictures
  {
    /// <summary>
    /// The legend of equal bands of the colours between min and max, the values written with the
    /// given number of decimals.
    /// </summary>
    public static Scene2D PaletteInfo(string title, IList<Color> colors, double min, double max, int digits, double textHeight, string subtitle)
    {
      var items = new List<PalleteItem>();
      double step = colors.Count == 0 ? 0 : (max - min) / colors.Count;
      for (int i = 0; i < colors.Count; i++)
      {
        items.Add(new PalleteItem { Color = colors[i], MinValue = min + (i * step), MaxValue = min + ((i + 1) * step), DisplayValue = true, DrawSize = step });
      }

      return Draw(title, items, v => v.ToString("F" + digits, CultureInfo.CurrentCulture), textHeight, subtitle, textHeight * 5 / 3, false, false, true);
    }

    /// <summary>
    /// The legend of the items. A proportional legend draws each box as high as its value span
    /// (open spans as high as the other boxes on average); otherwise, or with uniformSize, the
    /// boxes are equal. absValue writes the values without sign; addScenesByBlock puts each box in
    /// as a block of its own.
    /// </summary>
    public static Scene2D PaletteInfo(string title, IList<PalleteItem> items, IValueConverter converter, double textHeight, string subtitle, double titleHeight = -0.005, bool proportional = false, bool absValue = false, bool addScenesByBlock = false, bool uniformSize = false)
    {
      string Format(double value)
      {
        double v = absValue ? System.Math.Abs(value) : value;
        return converter == null ? v.ToString("G4", CultureInfo.CurrentCulture) : converter.Convert(v, typeof(string), null, CultureInfo.CurrentCulture)?.ToString();
      }

      return Draw(title, items, Format, textHeight, subtitle, titleHeight, proportional, addScenesByBlock, uniformSize);
    }

    private static Scene2D Draw(string title, IList<PalleteItem> items, System.Func<double, string> format, double textHeight, string subtitle, double titleHeight, bool proportional, bool addScenesByBlock, bool uniformSize)
    {
      var scene = new Scene2D();
      double unit = System.Math.Abs(textHeight);
      double boxWidth = unit * 3;
      double boxHeight = unit * 2;
      var pen = new Scene2D.Pen(System.Windows.Media.Colors.Black, 0);

      IList<double> heights = BoxHeights(items, boxHeight, proportional && !uniformSize);
      double y = 0;
      for (int i = 0; i < items.Count; i++)
      {
        PalleteItem item = items[i];
        var corners = new[] { new Point(0, 0), new Point(boxWidth, 0), new Point(boxWidth, heights[i]), new Point(0, heights[i]) };
        if (addScenesByBlock)
        {
          var box = new Scene2D();
          box.AddRegion(new Path2D(corners, true), pen, new Scene2D.Brush(item.Color));
          scene.AddBlockInsert(box, 1, 0, new Point(0, y));
        }
        else
        {
          scene.AddRegion(new Path2D(corners.Select(p => new Point(p.X, p.Y + y)), true), pen, new Scene2D.Brush(item.Color));
        }

        if (item.DisplayValue)
        {
          if (i == 0 && !double.IsInfinity(item.MinValue))
          {
            scene.AddText(format(item.MinValue), textHeight, new Point(boxWidth + unit, y), 0, Scene2D.TextAlign.Left | Scene2D.TextAlign.Middle);
          }

          if (!double.IsInfinity(item.MaxValue))
          {
            scene.AddText(format(item.MaxValue), textHeight, new Point(boxWidth + unit, y + heights[i]), 0, Scene2D.TextAlign.Left | Scene2D.TextAlign.Middle);
          }
        }

        y += heights[i];
      }

      if (!string.IsNullOrEmpty(subtitle))
      {
        y += unit;
        scene.AddText(subtitle, textHeight, new Point(0, y), 0, Scene2D.TextAlign.Left | Scene2D.TextAlign.Bottom);
        y += unit;
      }

      if (!string.IsNullOrEmpty(title))
      {
        y += unit;
        scene.AddText(title, titleHeight, new Point(0, y), 0, Scene2D.TextAlign.Left | Scene2D.TextAlign.Bottom);
      }

      return scene;
    }

    private static IList<double> BoxHeights(IList<PalleteItem> items, double boxHeight, bool proportional)
    {
      if (!proportional)
      {
        return items.Select(i => boxHeight).ToList();
      }

      var spans = items.Select(i => i.DrawSize > 0 && !double.IsInfinity(i.DrawSize) ? i.DrawSize : 0).ToList();
      var finite = spans.Where(s => s > 0).ToList();
      if (finite.Count == 0)
      {
        return items.Select(i => boxHeight).ToList();
      }

      double mean = finite.Average();
      return spans.Select(s => (s > 0 ? s : mean) / mean * boxHeight).ToList();
    }

    /// <summary>
    /// One box of a legend: its colour, the values at its bounds and how high it is drawn.
    /// </summary>
    public class PalleteItem
    {
      public Color Color { get; set; }

      public double MinValue { get; set; }

      public double MaxValue { get; set; }

      /// <summary>Whether the values at the bounds are written.</summary>
      public bool DisplayValue { get; set; }

      /// <summary>The span the box is drawn with in a proportional legend.</summary>
      public double DrawSize { get; set; }
    }
  }
}
