/*
 * Turns lists of X positions into horizontal chain dimensions and a stationing dimension in a
 * Scene2D, placed relative to a member's bounding box. Each Draw method builds one point per X at
 * a fixed Y offset from the box and applies the text-height setting. It then calls the scene's
 * dimension API with a pattern whose digits, scale and unit suffix come from the current length
 * unit settings. The offset is the configured DistDimLines or, when automatic, a fraction of the
 * box width.
 */
using System.Collections.Generic;
using System.Windows;
using CI.Common.UnitConverters;
using CI.SceneDrw2D;
using Scene2D = CI.SceneDrw2D.Scene2D;

namespace GALVENO.UI.Services.ServiceOne.UncoiledView2D.Dimensioning
{
  internal class UncoiledDimensionPresenter
  {

    public static void DrawUpperSideChainDimension(Scene2D scene, IList<double> xPointsChain, UncoiledView2DSetup setup, Rect boundingBox)
    {
      // With fewer than three points the upper side gets no dimension at all, while the bottom
      // side still draws one.
      if (xPointsChain.Count < 3)
      {
        return; // the chain must have 3 points at least
      }

      var ptListDimMem = new Point[xPointsChain.Count];

      double elementLength = boundingBox.Width;
      var distDimLines = setup.DimensionSetup.DistDimLines;

      // Automatic spacing is 1/25 of the width, so a 500-wide box gives 20; a near-zero width
      // keeps the configured value.
      if (setup.DimensionSetup.DistDimLinesAuto && elementLength > 1.0E-8)
      {
        const double RATIO = 1.0 / 25.00;
        distDimLines = RATIO * elementLength;
      }

      for (var i = 0; i < xPointsChain.Count; i++)
      {
        // Points sit at BottomLeft.Y (Rect.Bottom, the larger Y) shifted by +distDimLines, which
        // is the opposite side of the box from the bottom chain.
        ptListDimMem[i] = new Point(xPointsChain[i], boundingBox.BottomLeft.Y);
        ptListDimMem[i].Y += distDimLines;
      }

      double textHeigth = setup.DimensionSetup.DimensionTextHeight;
      // When the fixed-text-height option is set, the height is passed negated, so the sign is how
      // that option reaches the scene call.
      if (setup.DimensionSetup.FixedTextHeightForDimension)
      {
        textHeigth *= -1.0;
      }

      scene.AddDimHorizontal(ptListDimMem, distDimLines / 2, textHeigth, Scene2D.DimCollectionType.NoJoin,
        GetDimPattern(setup.DimensionSetup.ShowDimensionLineUnitSymbol));

    }

    public static void DrawBottomSideChainDimension(Scene2D scene, IList<double> xPointsChain, UncoiledView2DSetup setup, Rect boundingBox)
    {
      var ptListDimMem = new Point[xPointsChain.Count];

      double elementLength = boundingBox.Width;
      var distDimLines = setup.DimensionSetup.DistDimLines;

      if (setup.DimensionSetup.DistDimLinesAuto && elementLength > 1.0E-8)
      {
        var RATIO = 1.0 / 25.00;
        distDimLines = RATIO * elementLength;
      }

      for (var i = 0; i < xPointsChain.Count; i++)
      {
        // Mirror of the upper chain: points sit at TopLeft.Y, the smaller Y, shifted by
        // -distDimLines, and the offset passed below is negated to match.
        ptListDimMem[i] = new Point(xPointsChain[i], boundingBox.TopLeft.Y);
        ptListDimMem[i].Y -= distDimLines;
      }

      double textHeigth = setup.DimensionSetup.DimensionTextHeight;
      if (setup.DimensionSetup.FixedTextHeightForDimension)
      {
        textHeigth *= -1.0;
      }

      var dimType = Scene2D.DimCollectionType.JoinedLast;
      if (xPointsChain.Count < 3)
      {
        dimType = Scene2D.DimCollectionType.NoJoin;
      }

      scene.AddDimHorizontal(ptListDimMem, -distDimLines / 2, textHeigth, dimType,
        GetDimPattern(setup.DimensionSetup.ShowDimensionLineUnitSymbol), true);
    }

    public static void DrawStationingDimension(Scene2D scene, IList<double> xPointsChain, UncoiledView2DSetup setup, Rect boundingBox)
    {
      if (xPointsChain.Count < 3)
      {
        return; // the chain must have 3 points at least
      }

      var ptListDimMem = new Point[xPointsChain.Count];

      double elementLength = boundingBox.Width;
      var distDimLines = setup.DimensionSetup.DistDimLines;

      if (setup.DimensionSetup.DistDimLinesAuto && elementLength > 1.0E-8)
      {
        // Stationing uses 0.13 of the width, so a 500-wide box puts it 65 below TopLeft.Y, beyond
        // the bottom chain's 20 for the same width.
        distDimLines = 0.13 * elementLength;
      }

      for (var i = 0; i < xPointsChain.Count; i++)
      {
        ptListDimMem[i] = new Point(xPointsChain[i], boundingBox.TopLeft.Y);
        ptListDimMem[i].Y -= distDimLines;
      }

      double textHeigth = setup.DimensionSetup.DimensionTextHeight;
      if (setup.DimensionSetup.FixedTextHeightForDimension)
      {
        textHeigth *= -1.0;
      }

      // The stationing origin is at X 0 on the same line as the points, and the text offset is a
      // sixth of the line distance.
      scene.AddDimStationing(new Point(0, boundingBox.TopLeft.Y - distDimLines), 0d, ptListDimMem,
        distDimLines / 6, textHeigth, Scene2D.DimAlign.Over,
        GetDimPatternForStationing(setup.DimensionSetup.ShowDimensionLineUnitSymbol));

    }

    /// <summary>
    /// Uses the default pen and font. The digit count is the length unit's decimals, UnitScale is
    /// what Convert returns for a length of 1.0, and the unit sign is appended only when showUnit
    /// is true.
    /// </summary>
    public static Scene2D.DimPattern GetDimPattern(bool showUnit)
    {
      var pen = Scene2D.Pen.Default;
      var font = Scene2D.FontPattern.Default;

      var dimmpattern = new Scene2D.DimPattern(pen, font) { NumDigit = (short)UnitDataControler.Instance.UnitDataObject(UnitsEnum.Length).Decimals, UnitScale = UnitDataControler.Instance.Convert(UnitsEnum.Length, 1.0) };

      if (showUnit)
      {
        dimmpattern.UnitSuffix = UnitDataControler.Instance.UnitDataObject(UnitsEnum.Length).SelectedUnit.Sign;
      }

      return dimmpattern;
    }

    /// <summary>
    /// Same unit handling as GetDimPattern, but with a dark blue pen and font and cross-shaped
    /// markers.
    /// </summary>
    public static Scene2D.DimPattern GetDimPatternForStationing(bool showUnit)
    {
      var pen = new Scene2D.Pen(System.Windows.Media.Colors.DarkBlue);
      var font = new Scene2D.FontPattern(Scene2D.FontPattern.Default.FontFamily, System.Windows.Media.Colors.DarkBlue);

      var dimmpattern = new Scene2D.DimPattern(pen, font) { NumDigit = (short)UnitDataControler.Instance.UnitDataObject(UnitsEnum.Length).Decimals, UnitScale = UnitDataControler.Instance.Convert(UnitsEnum.Length, 1.0) };

      if (showUnit)
      {
        dimmpattern.UnitSuffix = UnitDataControler.Instance.UnitDataObject(UnitsEnum.Length).SelectedUnit.Sign;
      }

      dimmpattern.Symbol = Scene2D.DimLinearShape.Cross;

      return dimmpattern;
    }
  }
}
