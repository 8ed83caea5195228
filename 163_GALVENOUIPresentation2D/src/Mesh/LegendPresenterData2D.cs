/*
 * Holds the settings for one colour legend: value range, optional limits, unit converter, titles,
 * text sizes, spectrum and colour count. LegendPresenter2D reads these settings when drawing
 * legends. Both parameterised constructors chain to the parameterless one, so any property they
 * don't set keeps its default.
 */
using System.Windows.Data;
using CI.GraphicModel.Strategy.RegionStrategy;

namespace GALVENO.UI.Presentation2D.Mesh
{
    public record LegendPresenterData2D
    {
        public double Min { get; set; }
        public double Max { get; set; }
        public bool UseLimits { get; set; }
        public double MinLimit { get; set; }
        public double MaxLimit { get; set; }
        public IValueConverter UnitConverter { get; set; }
        public string Title { get; set; }
        public string SubTitle { get; set; }
        public double TitleSize { get; set; }
        public double TextSize { get; set; }
        public eTypeColorSpectrum ColorSpectrum { get; set; }
        public int ColorsCount { get; set; }

        public LegendPresenterData2D()
        {
            // The range and the limits default to the whole double range. The sizes -0.005 and
            // -0.003 match the defaults used by LegendPresenter2D's converter overload.
            Min = double.MinValue;
            Max = double.MaxValue;
            UseLimits = false;
            MinLimit = double.MinValue;
            MaxLimit = double.MaxValue;
            UnitConverter = null;
            Title = string.Empty;
            SubTitle = string.Empty;
            TitleSize = -0.005;
            TextSize = -0.003;
            ColorsCount = 18;
            ColorSpectrum = eTypeColorSpectrum.RedBlue;
        }

        public LegendPresenterData2D(string title, string subTitle, 
            double min, double max, IValueConverter unitConverter, int colorsCount)
            : this()
        {
            Title = title;
            SubTitle = subTitle;
            Min = min;
            Max = max;
            UnitConverter = unitConverter;
            ColorsCount = colorsCount;
        }

        /// <summary>
        /// Min, Max and ColorsCount keep their defaults here: the whole double range and 18
        /// colours.
        /// </summary>
        public LegendPresenterData2D(string title, string subTitle,
            double titleSize, double textSize, IValueConverter converter)
            : this()
        {
            Title = title;
            SubTitle = subTitle;
            TitleSize = titleSize;
            TextSize = textSize;
            UnitConverter = converter;
        }
    }
}
