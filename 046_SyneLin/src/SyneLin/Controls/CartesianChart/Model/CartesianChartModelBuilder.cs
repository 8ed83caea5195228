using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows;

namespace SyneLin.Controls.CartesianChart.Model
{
    /// <summary>Puts a <see cref="CartesianChartModel"/> together, one part at a time.</summary>
    public class CartesianChartModelBuilder
    {
        private readonly CartesianChartModel myModel = new CartesianChartModel();

        /// <summary>
        /// The title is the text of the resource with the key (from the resources given, else the
        /// program's); a missing resource gives its key.
        /// </summary>
        public CartesianChartModelBuilder TitleFromResource(string key, ResourceManager resources)
        {
            string text = resources != null ? resources.GetString(key) : Application.Current?.TryFindResource(key) as string;
            myModel.Elements.Add(new CartesianChartModel.ChartTitle { Title = text ?? key });
            return this;
        }

        public CartesianChartModelBuilder AddLineSerie(IEnumerable<IChartPoint> points, LineSerieSetting setting, string title)
        {
            myModel.Elements.Add(new CartesianChartModel.LineSerie { Points = points.ToList(), Setting = setting, Title = title });
            return this;
        }

        public CartesianChartModelBuilder AddStepAreaSerie(string title, double value, LineAnnotationSetting annotation)
        {
            myModel.Elements.Add(new CartesianChartModel.StepAreaSerie { Title = title, Value = value, Annotation = annotation });
            return this;
        }

        /// <summary>A line across the chart at y = value, labelled with the title.</summary>
        public CartesianChartModelBuilder AddHorizontalAnnotation(string title, double value, LineAnnotationSetting setting)
        {
            myModel.Elements.Add(new CartesianChartModel.LineAnnotation { Title = title, Value = value, Setting = setting });
            return this;
        }

        public CartesianChartModelBuilder AddHorizontalAxis(string title, AxisSetting setting, VerticalAlignment alignment)
        {
            myModel.Elements.Add(new CartesianChartModel.Axis { Title = title, Setting = setting, VerticalAlignment = alignment });
            return this;
        }

        public CartesianChartModelBuilder AddVerticalAxis(string title, AxisSetting setting, HorizontalAlignment alignment, bool showGridLines)
        {
            myModel.Elements.Add(new CartesianChartModel.Axis { Title = title, Setting = setting, IsVertical = true, HorizontalAlignment = alignment, ShowGridLines = showGridLines });
            return this;
        }

        public CartesianChartModel Build() => myModel;
    }
}
