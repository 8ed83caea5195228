using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using AnalysisModel;
using CI.Geometry3D;
using CI.GraphicModel.Mesh;
using CI.SceneDrw2D;

namespace CI.GraphicModel.Strategy.RegionStrategy
{
  /// <summary>
  /// A set of isobands: the value bands of a colour scale and, once a mesh's results are added,
  /// the closed outlines of the mesh parts whose values fall in each band. An element's values are
  /// taken as linear between its nodes, so a band's outline in an element is the part of the
  /// element between the two iso-lines of the band's bounds.
  /// </summary>
  public class Isobands
  {
    private static readonly Color Green = Color.FromRgb(0, 176, 80);
    private static readonly Color Yellow = Color.FromRgb(255, 230, 0);
    private static readonly Color Orange = Color.FromRgb(255, 150, 0);
    private static readonly Color Red = Color.FromRgb(230, 0, 0);

    private readonly List<Isoband> bands = new List<Isoband>();

    public Isobands(int numberColors)
    {
      NumberColors = numberColors;
    }

    /// <summary>The palette Calculate colours its bands with when it is given no other.</summary>
    public static IList<Color> DefaultPalette => SpectrumColors(eTypeColorSpectrum.RedBlue, 16, 1, false);

    /// <summary>The number of colours of the scale.</summary>
    public int NumberColors { get; set; }

    /// <summary>The colour scale of the bands.</summary>
    public eTypeColorSpectrum CheckSpectrum { get; set; } = eTypeColorSpectrum.RedBlue;

    /// <summary>The bands from the lowest.</summary>
    public List<Isoband> BaseBands => bands;

    public double MinValue => bands.Count == 0 ? 0 : bands.Min(b => b.MinValue);

    public double MaxValue => bands.Count == 0 ? 0 : bands.Max(b => b.MaxValue);

    /// <summary>The bounds of the bands from the lowest: each band's lower bound and the last band's upper bound.</summary>
    public IList<double> Levels
    {
      get
      {
        var levels = bands.Select(b => b.MinValue).ToList();
        if (bands.Count > 0)
        {
          levels.Add(bands[bands.Count - 1].MaxValue);
        }

        return levels;
      }
    }

    #region Preparing the bands

    /// <summary>numColors equal bands from min to max in the colours of CheckSpectrum.</summary>
    public void PrepareIsobandLimits(int numColors, double min, double max)
    {
      NumberColors = numColors;
      PrepareEqualBands(min, max, numColors, CheckSpectrum, 1, false);
    }

    /// <summary>
    /// ColorsCount equal bands in the colours of the spectrum, from min to max or, with useLimits,
    /// from minLimit to maxLimit.
    /// </summary>
    public void PrepareIsobandLimits(double min, double max, bool useLimits, double minLimit, double maxLimit, double transparency, bool reverse, eTypeColorSpectrum spectrum, int colorsCount)
    {
      NumberColors = colorsCount;
      CheckSpectrum = spectrum;
      ApplyLimits(ref min, ref max, useLimits, minLimit, maxLimit);
      PrepareEqualBands(min, max, colorsCount, spectrum, transparency, reverse);
    }

    /// <summary>
    /// numColors equal bands from min to max (or between the limits); negative values get the
    /// blue-white-red scale, reverse turns the colours round.
    /// </summary>
    public void PrepareIsobandLimits2(int numColors, double min, double max, bool transparent, bool negative, bool reverse, bool useLimits, double minLimit, double maxLimit)
    {
      NumberColors = numColors;
      ApplyLimits(ref min, ref max, useLimits, minLimit, maxLimit);
      eTypeColorSpectrum spectrum = negative && min < 0 ? eTypeColorSpectrum.RedBlueColour : CheckSpectrum;
      PrepareEqualBands(min, max, numColors, spectrum, transparent ? 0.5 : 1, reverse);
    }

    /// <summary>count equal bands from min to max; limits that differ narrow the range.</summary>
    public void PrepareIsoband(int count, double min, double max, bool reverse, double minLimit, double maxLimit)
    {
      NumberColors = count;
      ApplyLimits(ref min, ref max, minLimit < maxLimit, minLimit, maxLimit);
      PrepareEqualBands(min, max, count, CheckSpectrum, 1, reverse);
    }

    /// <summary>numColors equal bands from min to max with the given opacity.</summary>
    public void SetLimits(double min, double max, double transparency, bool reverse, int numColors)
    {
      NumberColors = numColors;
      PrepareEqualBands(min, max, numColors, CheckSpectrum, transparency, reverse);
    }

    /// <summary>numColors equal bands from min to max, blue through white to red.</summary>
    public void PrepareRedBlueIsobands(double min, double max, double transparency, bool reverse, int numColors)
    {
      NumberColors = numColors;
      PrepareEqualBands(min, max, numColors, eTypeColorSpectrum.RedBlueColour, transparency, reverse);
    }

    /// <summary>
    /// numColors equal bands, blue through white to red, on a range symmetric about zero, so that
    /// zero is white and equal values of either sign get equally strong colours.
    /// </summary>
    public void PrepareRedBlueIsobandsLinearCut(double min, double max, double transparency, bool reverse, int numColors)
    {
      double m = System.Math.Max(System.Math.Abs(min), System.Math.Abs(max));
      NumberColors = numColors;
      PrepareEqualBands(-m, m, numColors, eTypeColorSpectrum.RedBlueColour, transparency, reverse);
    }

    /// <summary>
    /// Check results: green up to the lower limit the check is satisfied with, orange up to 1 and
    /// red above 1.
    /// </summary>
    public void PrepareGreenOrangeRedIsobands(double lowerLimitSatisfyCheck)
    {
      bands.Clear();
      AddBand(double.NegativeInfinity, lowerLimitSatisfyCheck, Green);
      AddBand(lowerLimitSatisfyCheck, 1, Orange);
      AddBand(1, double.PositiveInfinity, Red);
    }

    /// <summary>The user's own bands, from the lowest.</summary>
    public void PrepareUserIsobands(IList<Isoband> userIsobands)
    {
      bands.Clear();
      foreach (Isoband band in userIsobands.OrderBy(b => b.MinValue))
      {
        AddBand(band.MinValue, band.MaxValue, band.Color);
      }

      NumberColors = bands.Count;
    }

    /// <summary>Utilisation: five bands from green to red up to 1, above 1 the last colour.</summary>
    public void PrepareCheckValueIsobands(Color lastColor)
    {
      bands.Clear();
      Color[] colors = { Green, Color.FromRgb(146, 208, 80), Yellow, Orange, Color.FromRgb(255, 90, 0) };
      for (int i = 0; i < colors.Length; i++)
      {
        AddBand(i / 5.0, (i + 1) / 5.0, colors[i]);
      }

      AddBand(1, double.PositiveInfinity, lastColor);
    }

    /// <summary>Failing values: green up to 1, above 1 the last colour.</summary>
    public void PrepareFailingValueIsobands(Color lastColor)
    {
      bands.Clear();
      AddBand(0, 1, Green);
      AddBand(1, double.PositiveInfinity, lastColor);
    }

    /// <summary>Crack width checks: green up to half the limit, yellow up to the limit, red above it.</summary>
    public void PrepareCrackCheckValueIsobands()
    {
      bands.Clear();
      AddBand(0, 0.5, Green);
      AddBand(0.5, 1, Yellow);
      AddBand(1, double.PositiveInfinity, Red);
    }

    /// <summary>Decompression checks: green while satisfied (up to 1), red above.</summary>
    public void PrepareDecompressionCheckValueIsobands()
    {
      bands.Clear();
      AddBand(0, 1, Green);
      AddBand(1, double.PositiveInfinity, Red);
    }

    #endregion

    #region Colours

    /// <summary>The colours of the first count bands, from the lowest.</summary>
    public IList<Color> GetColorList(int count) => bands.Take(count).Select(b => b.Color).ToList();

    /// <summary>The legend items of the bands, each cut to [min, max].</summary>
    public IList<ExpressPictures.PalleteItem> GetColorValueList(double min, double max)
    {
      var items = new List<ExpressPictures.PalleteItem>();
      foreach (Isoband band in bands)
      {
        double lo = System.Math.Max(band.MinValue, min);
        double hi = System.Math.Min(band.MaxValue, max);
        if (hi < lo)
        {
          continue;
        }

        double size = hi - lo;
        items.Add(new ExpressPictures.PalleteItem
        {
          Color = band.Color,
          MinValue = lo,
          MaxValue = hi,
          DisplayValue = true,
          DrawSize = double.IsInfinity(size) || double.IsNaN(size) ? 0 : size,
        });
      }

      return items;
    }

    /// <summary>The colour of the band the value falls in; values below or above all bands take the first or last band's.</summary>
    public Color GetColor(double value)
    {
      if (bands.Count == 0)
      {
        return Colors.Transparent;
      }

      Isoband band = bands.FirstOrDefault(b => b.Contains(value));
      if (band != null)
      {
        return band.Color;
      }

      return value < bands[0].MinValue ? bands[0].Color : bands[bands.Count - 1].Color;
    }

    #endregion

    #region Adding the results of a mesh

    /// <summary>
    /// Bands between the levels coloured from the palette, filled with the outlines of the mesh.
    /// </summary>
    public void Calculate(IList<double> levels, IDictionary<int, IPoint3D> points, IList<Color> palette, IList<IAnalysisElemBase> elements, IDictionary<int, ElementValuesBase> values)
    {
      bands.Clear();
      int count = levels.Count - 1;
      for (int i = 0; i < count; i++)
      {
        int colorIndex = count == 1 || palette.Count == 1 ? 0 : (int)System.Math.Round(i * (palette.Count - 1) / (double)(count - 1));
        AddBand(levels[i], levels[i + 1], palette.Count == 0 ? Colors.Gray : palette[colorIndex]);
      }

      NumberColors = bands.Count;
      AddMesh(null, points, elements, values);
    }

    public void AddResultsToIsobands(IDictionary<int, IPoint3D> nodes, IDictionary<int, IPoint3D> points, IList<IAnalysisElemBase> elements, IDictionary<int, ElementValuesBase> values)
    {
      GetRange(elements, values, out double min, out double max);
      AddResultsToIsobands(nodes, points, elements, values, min, max);
    }

    public void AddResultsToIsobands(IDictionary<int, IPoint3D> nodes, IDictionary<int, IPoint3D> points, IList<IAnalysisElemBase> elements, IDictionary<int, ElementValuesBase> values, double min, double max)
    {
      PrepareIsobandLimits(NumberColors, min, max);
      AddMesh(nodes, points, elements, values);
    }

    public void AddResultsToIsobands2(IDictionary<int, IPoint3D> nodes, IDictionary<int, IPoint3D> points, IList<IAnalysisElemBase> elements, IDictionary<int, ElementValuesBase> values, double min, double max, bool negative, bool reverse)
    {
      PrepareIsobandLimits2(NumberColors, min, max, false, negative, reverse, false, 0, 0);
      AddMesh(nodes, points, elements, values);
    }

    public void AddResultsToIsobandsWithLimits(IDictionary<int, IPoint3D> nodes, IDictionary<int, IPoint3D> points, IList<IAnalysisElemBase> elements, IDictionary<int, ElementValuesBase> values, double min, double max, bool useLimits, double minLimit, double maxLimit, bool negative, bool reverse)
    {
      PrepareIsobandLimits2(NumberColors, min, max, false, negative, reverse, useLimits, minLimit, maxLimit);
      AddMesh(nodes, points, elements, values);
    }

    /// <summary>Blue-white-red bands symmetric about zero; negative turns the colours round.</summary>
    public void AddResultsToIsobandsNegativePositive(IDictionary<int, IPoint3D> nodes, IDictionary<int, IPoint3D> points, IList<IAnalysisElemBase> elements, IDictionary<int, ElementValuesBase> values, double min, double max, bool negative, int numberOfColors)
    {
      PrepareRedBlueIsobandsLinearCut(min, max, 1, negative, numberOfColors);
      AddMesh(nodes, points, elements, values);
    }

    public void AddResultsToIsobandsGreenOrangeRed(IDictionary<int, IPoint3D> nodes, IDictionary<int, IPoint3D> points, IList<IAnalysisElemBase> elements, IDictionary<int, ElementValuesBase> values, double lowerLimitSatisfyCheck)
    {
      PrepareGreenOrangeRedIsobands(lowerLimitSatisfyCheck);
      AddMesh(nodes, points, elements, values);
    }

    public void AddResultsToUserIsobands(IList<Isoband> userIsobands, IDictionary<int, IPoint3D> nodes, IDictionary<int, IPoint3D> points, IList<IAnalysisElemBase> elements, IDictionary<int, ElementValuesBase> values)
    {
      PrepareUserIsobands(userIsobands);
      AddMesh(nodes, points, elements, values);
    }

    /// <summary>Bands between the given values (cut to [min, max]) in the colours of CheckSpectrum.</summary>
    public void AddResultsToIsobands(IDictionary<int, IPoint3D> nodes, IDictionary<int, IPoint3D> points, IList<IAnalysisElemBase> elements, IDictionary<int, ElementValuesBase> values, IList<double> bandsValues, double min, double max)
    {
      var levels = new List<double> { min };
      levels.AddRange(bandsValues.Where(v => v > min && v < max).OrderBy(v => v));
      levels.Add(max);
      IList<Color> colors = SpectrumColors(CheckSpectrum, levels.Count - 1, 1, false);
      bands.Clear();
      for (int i = 0; i < levels.Count - 1; i++)
      {
        AddBand(levels[i], levels[i + 1], colors[i]);
      }

      NumberColors = bands.Count;
      AddMesh(nodes, points, elements, values);
    }

    public void AddResultsCheckValueIsobands(IDictionary<int, IPoint3D> nodes, IDictionary<int, IPoint3D> points, IList<IAnalysisElemBase> elements, IDictionary<int, ElementValuesBase> values, Color lastColor)
    {
      PrepareCheckValueIsobands(lastColor);
      AddMesh(nodes, points, elements, values);
    }

    public void AddResultsFailingValueIsobands(IDictionary<int, IPoint3D> nodes, IDictionary<int, IPoint3D> points, IList<IAnalysisElemBase> elements, IDictionary<int, ElementValuesBase> values, Color lastColor)
    {
      PrepareFailingValueIsobands(lastColor);
      AddMesh(nodes, points, elements, values);
    }

    #endregion

    #region Private

    private static void ApplyLimits(ref double min, ref double max, bool useLimits, double minLimit, double maxLimit)
    {
      if (useLimits)
      {
        min = minLimit;
        max = maxLimit;
      }
    }

    private static void GetRange(IList<IAnalysisElemBase> elements, IDictionary<int, ElementValuesBase> values, out double min, out double max)
    {
      min = double.MaxValue;
      max = double.MinValue;
      foreach (IAnalysisElemBase element in elements)
      {
        if (values.TryGetValue(element.Id, out ElementValuesBase elementValues))
        {
          foreach (double v in elementValues.Values)
          {
            min = System.Math.Min(min, v);
            max = System.Math.Max(max, v);
          }
        }
      }

      if (min > max)
      {
        min = max = 0;
      }
    }

    /// <summary>
    /// The colours of count bands of the spectrum from the lowest, with the opacity applied.
    /// </summary>
    private static IList<Color> SpectrumColors(eTypeColorSpectrum spectrum, int count, double opacity, bool reverse)
    {
      var colors = new List<Color>(count);
      for (int i = 0; i < count; i++)
      {
        double t = count == 1 ? 0.5 : i / (double)(count - 1);
        colors.Add(SpectrumColor(spectrum, reverse ? 1 - t : t).Opacity(opacity));
      }

      return colors;
    }

    private static Color SpectrumColor(eTypeColorSpectrum spectrum, double t)
    {
      switch (spectrum)
      {
        case eTypeColorSpectrum.RedBlueColour:
          return t < 0.5 ? Mix(Color.FromRgb(0, 0, 255), Colors.White, t * 2) : Mix(Colors.White, Color.FromRgb(255, 0, 0), (t - 0.5) * 2);
        case eTypeColorSpectrum.Rainbow:
          return FromHue(270 * (1 - t));
        default:
          return FromHue(240 * (1 - t));
      }
    }

    private static Color Mix(Color a, Color b, double t)
      => Color.FromRgb((byte)System.Math.Round(a.R + ((b.R - a.R) * t)), (byte)System.Math.Round(a.G + ((b.G - a.G) * t)), (byte)System.Math.Round(a.B + ((b.B - a.B) * t)));

    /// <summary>The fully saturated, full-value colour of the hue (degrees).</summary>
    private static Color FromHue(double hue)
    {
      double h = (hue % 360) / 60;
      double x = 1 - System.Math.Abs((h % 2) - 1);
      double r = 0, g = 0, b = 0;
      switch ((int)h)
      {
        case 0: r = 1; g = x; break;
        case 1: r = x; g = 1; break;
        case 2: g = 1; b = x; break;
        case 3: g = x; b = 1; break;
        case 4: r = x; b = 1; break;
        default: r = 1; b = x; break;
      }

      return Color.FromRgb((byte)System.Math.Round(r * 255), (byte)System.Math.Round(g * 255), (byte)System.Math.Round(b * 255));
    }

    private void PrepareEqualBands(double min, double max, int count, eTypeColorSpectrum spectrum, double opacity, bool reverse)
    {
      bands.Clear();
      if (count < 1)
      {
        return;
      }

      if (max < min)
      {
        double t = min;
        min = max;
        max = t;
      }

      IList<Color> colors = SpectrumColors(spectrum, count, opacity, reverse);
      double step = (max - min) / count;
      for (int i = 0; i < count; i++)
      {
        AddBand(min + (i * step), i == count - 1 ? max : min + ((i + 1) * step), colors[i]);
      }
    }

    private void AddBand(double min, double max, Color color)
    {
      bands.Add(new Isoband(bands.Count) { MinValue = min, MaxValue = max, Color = color });
    }

    /// <summary>
    /// Adds to each band the outlines of the parts of the elements whose values fall in it. The
    /// lowest and highest bands also take the values below and above the scale.
    /// </summary>
    private void AddMesh(IDictionary<int, IPoint3D> nodes, IDictionary<int, IPoint3D> points, IList<IAnalysisElemBase> elements, IDictionary<int, ElementValuesBase> values)
    {
      foreach (IAnalysisElemBase element in elements)
      {
        if (!(element is IFemElement2D face) || !values.TryGetValue(element.Id, out ElementValuesBase elementValues))
        {
          continue;
        }

        var polygon = new List<Vertex>();
        for (int i = 0; i < face.NodeIds.Count; i++)
        {
          // A shell element's corners are mesh nodes (as 118's result tools read them); the
          // points stand for the nodes where no nodes are given (051's section mesh).
          IPoint3D p = null;
          if ((nodes == null || !nodes.TryGetValue(face.NodeIds[i], out p)) && points != null)
          {
            points.TryGetValue(face.NodeIds[i], out p);
          }

          if (p == null)
          {
            polygon.Clear();
            break;
          }

          polygon.Add(new Vertex(p.X, p.Y, p.Z, elementValues.GetNodalValue(i)));
        }

        if (polygon.Count < 3)
        {
          continue;
        }

        for (int b = 0; b < bands.Count; b++)
        {
          double lo = b == 0 ? double.NegativeInfinity : bands[b].MinValue;
          double hi = b == bands.Count - 1 ? double.PositiveInfinity : bands[b].MaxValue;
          List<Vertex> part = Clip(Clip(polygon, lo, true), hi, false);
          if (part.Count >= 3)
          {
            bands[b].BaseBands.Add(ToPolyLine(part));
          }
        }
      }
    }

    /// <summary>
    /// The part of the polygon where the value is above (keepAbove) or below the level, the value
    /// taken as linear along the edges.
    /// </summary>
    private static List<Vertex> Clip(List<Vertex> polygon, double level, bool keepAbove)
    {
      var result = new List<Vertex>();
      if (double.IsInfinity(level))
      {
        result.AddRange(polygon);
        return result;
      }

      for (int i = 0; i < polygon.Count; i++)
      {
        Vertex a = polygon[i];
        Vertex b = polygon[(i + 1) % polygon.Count];
        bool aIn = keepAbove ? a.Value >= level : a.Value <= level;
        bool bIn = keepAbove ? b.Value >= level : b.Value <= level;
        if (aIn)
        {
          result.Add(a);
        }

        if (aIn != bIn)
        {
          double t = (level - a.Value) / (b.Value - a.Value);
          result.Add(new Vertex(a.X + ((b.X - a.X) * t), a.Y + ((b.Y - a.Y) * t), a.Z + ((b.Z - a.Z) * t), level));
        }
      }

      return result;
    }

    private static IPolyLine3D ToPolyLine(List<Vertex> polygon)
    {
      var polyline = new PolyLine3D();
      for (int i = 0; i < polygon.Count; i++)
      {
        Vertex a = polygon[i];
        Vertex b = polygon[(i + 1) % polygon.Count];
        polyline.Add(new LineSegment3D(new Point3D(a.X, a.Y, a.Z), new Point3D(b.X, b.Y, b.Z)));
      }

      return polyline;
    }

    private struct Vertex
    {
      public Vertex(double x, double y, double z, double value)
      {
        X = x;
        Y = y;
        Z = z;
        Value = value;
      }

      public double X { get; }
      public double Y { get; }
      public double Z { get; }
      public double Value { get; }
    }

    #endregion
  }
}
