using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SyneLin.Controls.CartesianChart.Model;
using SyneLin.Controls.CartesianChart.PresentationStrategy;

namespace SyneLin.Controls.CartesianChart
{
    /// <summary>
    /// Draws its presenter's chart model: the title above, the step areas, the axes with their
    /// ticks (and grid lines where asked), the line series and the marked lines with their labels,
    /// scaled so that all values (and zero) fit the plot.
    /// </summary>
    public class CartesianChartControl : Control
    {
        private const int TickCount = 5;
        private static readonly Brush StepFill = new SolidColorBrush(Color.FromArgb(48, 70, 130, 180));
        private readonly RadChartViewPresenter myPresenter;
        private readonly Func<string> myTitle;

        public CartesianChartControl(RadChartViewPresenter presenter, Func<string> title)
        {
            myPresenter = presenter;
            myTitle = title;
            presenter.ModelChanged += InvalidateVisual;
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            CartesianChartModel model = myPresenter.Model;
            if (model == null || ActualWidth <= 0 || ActualHeight <= 0)
                return;
            Brush ink = Foreground ?? Brushes.Black;
            string title = myTitle?.Invoke();
            if (string.IsNullOrEmpty(title))
                title = model.Elements.OfType<CartesianChartModel.ChartTitle>().Select(t => t.Title).FirstOrDefault();
            double top = 8;
            if (!string.IsNullOrEmpty(title))
            {
                FormattedText text = Text(title, ink, 1.2);
                dc.DrawText(text, new Point((ActualWidth - text.Width) / 2, 4));
                top += text.Height + 4;
            }
            var plot = new Rect(new Point(56, top), new Point(Math.Max(57, ActualWidth - 16), Math.Max(top + 1, ActualHeight - 36)));
            var scale = new Scale(model, plot);
            var steps = model.Elements.OfType<CartesianChartModel.StepAreaSerie>().ToList();
            for (int i = 0; i < steps.Count; i++)
            {
                Rect area = new Rect(scale.Point(i, 0), scale.Point(i + 1, steps[i].Value));
                dc.DrawRectangle(StepFill, null, area);
                Label(dc, steps[i].Title, steps[i].Annotation, area.TopLeft, area.TopRight, ink);
            }
            foreach (CartesianChartModel.Axis axis in model.Elements.OfType<CartesianChartModel.Axis>())
                DrawAxis(dc, axis, scale, ink);
            foreach (CartesianChartModel.LineSerie serie in model.Elements.OfType<CartesianChartModel.LineSerie>())
            {
                if (serie.Points == null || serie.Points.Count < 2)
                    continue;
                var geometry = new StreamGeometry();
                using (StreamGeometryContext line = geometry.Open())
                {
                    line.BeginFigure(scale.Point(serie.Points[0].X, serie.Points[0].Y), false, false);
                    line.PolyLineTo(serie.Points.Skip(1).Select(p => scale.Point(p.X, p.Y)).ToList(), true, true);
                }
                dc.DrawGeometry(null, new Pen(serie.Setting?.Stroke ?? ink, serie.Setting?.Thickness ?? 1), geometry);
            }
            var dashed = new Pen(ink, 1) { DashStyle = DashStyles.Dash };
            foreach (CartesianChartModel.LineAnnotation mark in model.Elements.OfType<CartesianChartModel.LineAnnotation>())
            {
                Point from = new Point(plot.Left, scale.Point(0, mark.Value).Y), to = new Point(plot.Right, from.Y);
                dc.DrawLine(dashed, from, to);
                Label(dc, mark.Title, mark.Setting, from, to, ink);
            }
        }

        private void DrawAxis(DrawingContext dc, CartesianChartModel.Axis axis, Scale scale, Brush ink)
        {
            var pen = new Pen(ink, 1);
            var grid = new Pen(Brushes.LightGray, 0.5);
            string title = string.IsNullOrEmpty(axis.Title) ? axis.Setting?.Title : axis.Title;
            if (axis.IsVertical)
            {
                double x = axis.HorizontalAlignment == HorizontalAlignment.Right ? scale.Plot.Right : axis.HorizontalAlignment == HorizontalAlignment.Center ? scale.Clamp(scale.Point(0, 0)).X : scale.Plot.Left;
                dc.DrawLine(pen, new Point(x, scale.Plot.Top), new Point(x, scale.Plot.Bottom));
                foreach (double value in scale.Ticks(scale.MinY, scale.MaxY))
                {
                    double y = scale.Point(0, value).Y;
                    if (axis.ShowGridLines)
                        dc.DrawLine(grid, new Point(scale.Plot.Left, y), new Point(scale.Plot.Right, y));
                    dc.DrawLine(pen, new Point(x - 3, y), new Point(x, y));
                    FormattedText text = Text(value.ToString("G4", CultureInfo.CurrentCulture), ink, 0.9);
                    dc.DrawText(text, new Point(x - 5 - text.Width, y - text.Height / 2));
                }
                if (!string.IsNullOrEmpty(title))
                    dc.DrawText(Text(title, ink, 1), new Point(2, scale.Plot.Top - 2));
            }
            else
            {
                double y = axis.VerticalAlignment == VerticalAlignment.Top ? scale.Plot.Top : axis.VerticalAlignment == VerticalAlignment.Center ? scale.Clamp(scale.Point(0, 0)).Y : scale.Plot.Bottom;
                dc.DrawLine(pen, new Point(scale.Plot.Left, y), new Point(scale.Plot.Right, y));
                foreach (double value in scale.Ticks(scale.MinX, scale.MaxX))
                {
                    double x = scale.Point(value, 0).X;
                    dc.DrawLine(pen, new Point(x, y), new Point(x, y + 3));
                    FormattedText text = Text(value.ToString("G4", CultureInfo.CurrentCulture), ink, 0.9);
                    dc.DrawText(text, new Point(x - text.Width / 2, y + 4));
                }
                if (!string.IsNullOrEmpty(title))
                {
                    FormattedText text = Text(title, ink, 1);
                    dc.DrawText(text, new Point(scale.Plot.Right - text.Width, ActualHeight - text.Height - 2));
                }
            }
        }

        /// <summary>Writes the label at its part of the line from start to end, aligned to that point, along or across the chart.</summary>
        private void Label(DrawingContext dc, string label, LineAnnotationSetting setting, Point start, Point end, Brush ink)
        {
            if (string.IsNullOrEmpty(label))
                return;
            setting = setting ?? LineAnnotationSetting.Init();
            FormattedText text = Text(label, ink, 0.9);
            Point at = start + (end - start) * setting.Position;
            bool across = setting.Orientation == LineAnnotationSetting.OrientationEnum.Vertical;
            double width = across ? text.Height : text.Width, height = across ? text.Width : text.Height;
            double x = setting.HorizontalAlignment == HorizontalAlignment.Right ? at.X - width : setting.HorizontalAlignment == HorizontalAlignment.Left ? at.X : at.X - width / 2;
            double y = setting.VerticalAlignment == VerticalAlignment.Bottom ? at.Y - height : setting.VerticalAlignment == VerticalAlignment.Top ? at.Y : at.Y - height / 2;
            if (!across)
            {
                dc.DrawText(text, new Point(x, y));
                return;
            }
            dc.PushTransform(new RotateTransform(-90, x, y + height));
            dc.DrawText(text, new Point(x, y + height));
            dc.Pop();
        }

        private FormattedText Text(string text, Brush ink, double size)
        {
            return new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection, new Typeface(FontFamily, FontStyle, FontWeight, FontStretch), FontSize * size, ink, VisualTreeHelper.GetDpi(this).PixelsPerDip);
        }

        /// <summary>The values' range (with zero) and its place in the plot.</summary>
        private class Scale
        {
            public Scale(CartesianChartModel model, Rect plot)
            {
                Plot = plot;
                var xs = new List<double> { 0 };
                var ys = new List<double> { 0 };
                foreach (CartesianChartModel.LineSerie serie in model.Elements.OfType<CartesianChartModel.LineSerie>().Where(s => s.Points != null))
                {
                    xs.AddRange(serie.Points.Select(p => p.X));
                    ys.AddRange(serie.Points.Select(p => p.Y));
                }
                var steps = model.Elements.OfType<CartesianChartModel.StepAreaSerie>().ToList();
                xs.Add(steps.Count);
                ys.AddRange(steps.Select(s => s.Value));
                ys.AddRange(model.Elements.OfType<CartesianChartModel.LineAnnotation>().Select(a => a.Value));
                MinX = xs.Min();
                MaxX = xs.Max() > MinX ? xs.Max() : MinX + 1;
                MinY = ys.Min();
                MaxY = ys.Max() > MinY ? ys.Max() : MinY + 1;
            }

            public Rect Plot { get; }

            public double MinX { get; }

            public double MaxX { get; }

            public double MinY { get; }

            public double MaxY { get; }

            public Point Point(double x, double y)
            {
                return new Point(Plot.Left + (x - MinX) / (MaxX - MinX) * Plot.Width, Plot.Bottom - (y - MinY) / (MaxY - MinY) * Plot.Height);
            }

            public Point Clamp(Point point)
            {
                return new Point(Math.Min(Math.Max(point.X, Plot.Left), Plot.Right), Math.Min(Math.Max(point.Y, Plot.Top), Plot.Bottom));
            }

            public IEnumerable<double> Ticks(double min, double max)
            {
                for (int i = 0; i <= TickCount; i++)
                    yield return min + (max - min) * i / TickCount;
            }
        }
    }
}
