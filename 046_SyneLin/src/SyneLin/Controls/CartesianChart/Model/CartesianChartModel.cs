using System.Collections.Generic;
using System.Windows;

namespace SyneLin.Controls.CartesianChart.Model
{
    /// <summary>
    /// What a cartesian chart shows, in the order it was given: its title, line series, step areas
    /// (the i-th step stands over x from i to i + 1, from zero up to its value), marked lines and
    /// axes.
    /// </summary>
    public class CartesianChartModel
    {
        public CartesianChartModel()
        {
            Elements = new List<ChartElement>();
        }

        public List<ChartElement> Elements { get; private set; }

        /// <summary>One part of the chart.</summary>
        public abstract class ChartElement
        {
            public string Title { get; set; }
        }

        public class ChartTitle : ChartElement
        {
        }

        public class LineSerie : ChartElement
        {
            public List<IChartPoint> Points { get; set; }

            public LineSerieSetting Setting { get; set; }
        }

        public class StepAreaSerie : ChartElement
        {
            public double Value { get; set; }

            public LineAnnotationSetting Annotation { get; set; }
        }

        /// <summary>A line across the chart marking the value y = Value.</summary>
        public class LineAnnotation : ChartElement
        {
            public double Value { get; set; }

            public LineAnnotationSetting Setting { get; set; }
        }

        /// <summary>An axis: the horizontal one stands at the top, middle (y = 0) or bottom of the plot, the vertical one at its left, middle (x = 0) or right.</summary>
        public class Axis : ChartElement
        {
            public bool IsVertical { get; set; }

            public AxisSetting Setting { get; set; }

            public HorizontalAlignment HorizontalAlignment { get; set; }

            public VerticalAlignment VerticalAlignment { get; set; }

            public bool ShowGridLines { get; set; }
        }
    }
}
