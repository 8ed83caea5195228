/*
 * Builds 2D colour-legend scenes for mesh results. Each public method creates an Isobands object
 * and calls one of its Prepare methods, which works from a value range, a fixed check scheme or
 * bands supplied by the caller. It then hands the colour list, titles, text sizes and a unit
 * converter or coefficient to ExpressPictures.PaletteInfo, which returns the Scene2D. Several
 * overloads forward to others: the converter overload packs its arguments into a
 * LegendPresenterData2D, and the dictionary overload scans element values for their range first.
 * The check-value legends share one private helper that turns base bands into palette items.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using CI.Common.UnitConverters;
using CI.GraphicModel;
using CI.GraphicModel.Mesh;
using CI.GraphicModel.Strategy.RegionStrategy;
using CI.Math;
using CI.SceneDrw2D;

namespace GALVENO.UI.Presentation2D.Mesh
{
    public static class LegendPresenter2D
    {
        public static Scene2D DrawLegend(double min, double max, double unitCoefficient,
        string title, string subtitle, int numColors = 18)
        {
            Isobands isobands = new Isobands(numColors);
            isobands.PrepareIsobandLimits(numColors, min, max);
            // Scaling happens only after PrepareIsobandLimits, so the bands are built from the raw
            // values and only the range given to PaletteInfo is converted. For example, min 0.002
            // and max 0.01 with coefficient 1000 give a label range of 2 to 10.
            min *= unitCoefficient;
            max *= unitCoefficient;
            return ExpressPictures.PaletteInfo(title, isobands.GetColorList(isobands.NumberColors), min, max, 2, -0.003, subtitle);
        }

        /// <summary>
        /// Packs the arguments into a LegendPresenterData2D, fixes the text height at -0.003 and
        /// lets the record overload do the drawing.
        /// </summary>
        public static Scene2D DrawLegend(double min, double max, IValueConverter unitConverter,
            string title, string subtitle, double titleHeight = -0.005, int numColors = 18)
        {
            LegendPresenterData2D legend = new LegendPresenterData2D(title, subtitle, min, max, unitConverter, numColors);
            legend.TitleSize = titleHeight;
            legend.TextSize = -0.003;
            return DrawLegend(legend);
        }

        public static Scene2D DrawLegend(LegendPresenterData2D legendData2D)
        {
            Isobands isobands = new Isobands(legendData2D.ColorsCount);
            // This overload reads only ColorsCount, Min, Max, the titles, the sizes and the
            // converter from the record; UseLimits, MinLimit, MaxLimit and ColorSpectrum play no
            // part here.
            isobands.PrepareIsoband(legendData2D.ColorsCount, legendData2D.Min, legendData2D.Max, false, 0, 0);
            return ExpressPictures.PaletteInfo(legendData2D.Title, isobands.GetColorValueList(legendData2D.Min, legendData2D.Max), 
                legendData2D.UnitConverter, legendData2D.TextSize, legendData2D.SubTitle, legendData2D.TitleSize, false);
        }

        public static Scene2D DrawLegend2(double min, double max, bool useLimits, double minLimit, double maxLimit,
            IValueConverter unitConverter, string title, string subtitle, bool negative, 
            bool reverse, double textHeight, double titleHeight, int numColors = 18)
        {
            Isobands isobands = new Isobands(numColors);
            // Unlike the plain overloads, this one passes the sign and order flags and the
            // optional min/max limits into band preparation.
            isobands.PrepareIsobandLimits2(numColors, min, max, false, negative, reverse, useLimits, minLimit, maxLimit);

            Scene2D scene = ExpressPictures.PaletteInfo(title, isobands.GetColorValueList(min, max), unitConverter, textHeight, subtitle, titleHeight);
            // The unconverted min and max are stored on the scene as its item value range.
            scene.MinSceneItemValue = min;
            scene.MaxSceneItemValue = max;
            return scene;
        }

        public static Scene2D DrawLegend(LegendPresenterData2D legend, bool absValue, bool addScenesByBlock = false)
        {
            // The constructor gets a fixed 20, while the band preparation receives
            // legend.ColorsCount and legend.ColorSpectrum.
            Isobands isobands = new Isobands(20);
            isobands.PrepareIsobandLimits(legend.Min, legend.Max, legend.UseLimits,
                legend.MinLimit, legend.MaxLimit, 1, false, legend.ColorSpectrum, legend.ColorsCount);

            Scene2D scene = ExpressPictures.PaletteInfo(legend.Title, isobands.GetColorValueList(legend.Min, legend.Max), legend.UnitConverter,
                legend.TextSize, legend.SubTitle, legend.TitleSize, false, absValue, addScenesByBlock);
            scene.MinSceneItemValue = legend.Min;
            scene.MaxSceneItemValue = legend.Max;
            return scene;
        }

        public static Scene2D DrawRedBlueLegendLinearCut(double min, double max, IValueConverter unitConverter,
            string title, string subtitle, bool absValue, double titleHeight = -0.005,
            int numberOfColors = 16, bool addScenesByBlock = false)
        {
            Isobands isobands = new Isobands(20);
            // Here min and max feed only the band preparation. The colour-value list below is
            // requested over the whole double range rather than over min and max.
            isobands.PrepareRedBlueIsobandsLinearCut(min, max, 1, false, numberOfColors);

            return ExpressPictures.PaletteInfo(
                title,
                isobands.GetColorValueList(double.MinValue, double.MaxValue),
                unitConverter, -0.003, subtitle, titleHeight, false, absValue, addScenesByBlock);
        }

        public static Scene2D DrawGreenOrangeRedLegend(double lowerLimitSatisfyCheck,
            IValueConverter unitConverter, string title, string subtitle, double textHeight, double titleHeight)
        {
            Isobands isobands = new Isobands(20);
            // The bands depend only on lowerLimitSatisfyCheck. The list is requested from -1 to
            // positive infinity, and true is passed as the seventh argument where most other
            // legends pass false.
            isobands.PrepareGreenOrangeRedIsobands(lowerLimitSatisfyCheck);

            return ExpressPictures.PaletteInfo(title, isobands.GetColorValueList(-1, double.PositiveInfinity),
                unitConverter, textHeight, subtitle, titleHeight, true);
        }

        public static Scene2D DrawUserLegend(LegendPresenterData2D legend, IList<Isoband> userIsoband, bool addScenesByBlock, bool uniformSize, bool proportional = true)
        {
            Isobands isobands = new Isobands(20);
            isobands.PrepareUserIsobands(userIsoband);

            // The list range is read back from isobands.MinValue and MaxValue after
            // PrepareUserIsobands, so it follows the bounds of the user bands. absValue is always
            // passed as false.
            return ExpressPictures.PaletteInfo(legend.Title, isobands.GetColorValueList(isobands.MinValue, isobands.MaxValue), 
                legend.UnitConverter, legend.TextSize, legend.SubTitle, legend.TitleSize, proportional, false, addScenesByBlock, uniformSize);
        }

        public static Scene2D DrawUserLegend(LegendPresenterData2D legend, IList<Isoband> userIsoband, bool proportional = true)
        {
            // Draws without per-block scenes and without uniform sizing, passing false for both.
            return DrawUserLegend(legend, userIsoband, false, false, proportional);
        }

        /// <summary>
        /// Turns each base band into a palette item whose DrawSize is its value span. For example,
        /// a band from 0.5 to 1.0 gets 0.5, a band from 1.0 to positive infinity gets 0.25, and a
        /// band from 1.0 to 1.0 is dropped.
        /// </summary>
        private static Scene2D DrawCheckValueLegendBase(Isobands isobands, string title,
            string subtitle, double textHeight, double titleHeight)
        {
            IList<ExpressPictures.PalleteItem> intervals1 = new List<ExpressPictures.PalleteItem>();
            foreach (var isoband in isobands.BaseBands)
            {
                double range = (isoband.MaxValue - isoband.MinValue);

                // An infinite bound would make the span infinite, so open-ended bands get a fixed
                // size of 0.25 instead.
                if (double.IsPositiveInfinity(isoband.MaxValue) || double.IsNegativeInfinity(isoband.MinValue))
                    range = 0.25;

                // Bands whose span IsZero reports as zero would add nothing to the legend, so they
                // are left out.
                if (!(range.IsZero()))
                {
                    ExpressPictures.PalleteItem intervalTemp = new ExpressPictures.PalleteItem();
                    intervalTemp.Color = isoband.Color;
                    intervalTemp.MinValue = isoband.MinValue;
                    intervalTemp.MaxValue = isoband.MaxValue;
                    intervalTemp.DisplayValue = true;
                    intervalTemp.DrawSize = range;

                    intervals1.Add(intervalTemp);
                }
            }

            // A CheckValueConverter is always used here in place of a caller-supplied converter.
            return ExpressPictures.PaletteInfo(title, intervals1, new CI.Common.UnitConverters.CheckValueConverter(),
                textHeight, subtitle, titleHeight, true, false);
        }

        public static Scene2D DrawCheckValueLegend(string title,
    string subtitle, Color lastColor, double textHeight, double titleHeight)
        {
            Isobands isobands = new Isobands(20);
            // The check-value and failing-value legends differ only in their Prepare call, and
            // both pass lastColor into the band scheme.
            isobands.PrepareCheckValueIsobands(lastColor);

            return DrawCheckValueLegendBase(isobands, title, subtitle, textHeight, titleHeight);


        }

        public static Scene2D DrawFailingValueLegend(string title,
        string subtitle, Color lastColor, double textHeight, double titleHeight)
        {
            Isobands isobands = new Isobands(20);
            isobands.PrepareFailingValueIsobands(lastColor);

            return DrawCheckValueLegendBase(isobands, title, subtitle, textHeight, titleHeight);
        }

        public static Scene2D DrawCrackCheckValueLegend(string title,
            string subtitle, double textHeight, double titleHeight)
        {
            Isobands isobands = new Isobands(20);
            isobands.PrepareCrackCheckValueIsobands();
            return DrawCheckValueLegendBase(isobands, title, subtitle, textHeight, titleHeight);
        }

        public static Scene2D DrawDecompressionCheckValueLegend(string title,
            string subtitle, double textHeight, double titleHeight)
        {
            Isobands isobands = new Isobands(20);
            isobands.PrepareDecompressionCheckValueIsobands();
            return DrawCheckValueLegendBase(isobands, title, subtitle, textHeight, titleHeight);
        }

        /// <summary>
        /// Finds the overall range across every value of every element and then draws with the
        /// coefficient overload.
        /// </summary>
        public static Scene2D DrawLegend(IDictionary<int, ElementValuesBase> values, double unitCoefficient, string title, string subtitle, int numColors = 18)
        {
            // The ±9e+99 seeds are replaced by any ordinary value: values 3, -1 and 7 give min -1
            // and max 7. If the dictionary or its values are empty, min stays 9e+99 and max stays
            // -9e+99, and these are passed on as they are.
            double min = 9e+99;
            double max = -9e+99;
            foreach (var value in values.Values)
            {
                foreach (var uiValue in value.AllValues)
                {
                    if (uiValue.Value > max)
                        max = uiValue.Value;
                    if (uiValue.Value < min)
                        min = uiValue.Value;
                }
            }

            return DrawLegend(min, max, unitCoefficient, title, subtitle, numColors);
        }
    }
}
