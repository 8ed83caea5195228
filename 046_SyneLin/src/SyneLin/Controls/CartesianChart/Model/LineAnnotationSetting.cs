using System.Windows;

namespace SyneLin.Controls.CartesianChart.Model
{
    /// <summary>
    /// Where the label of a marked line (an annotation or a step's top) stands: written along or
    /// across the chart (<see cref="Orientation"/>), at a part of the line's length
    /// (<see cref="Position"/>, 0 at its start, 1 at its end) and aligned to that point.
    /// </summary>
    public class LineAnnotationSetting
    {
        public enum OrientationEnum
        {
            Horizontal,
            Vertical
        }

        public OrientationEnum Orientation { get; private set; }

        public double Position { get; private set; } = 0.5;

        public VerticalAlignment VerticalAlignment { get; private set; } = VerticalAlignment.Bottom;

        public HorizontalAlignment HorizontalAlignment { get; private set; } = HorizontalAlignment.Center;

        public static LineAnnotationSetting Init() => new LineAnnotationSetting();

        public LineAnnotationSetting OrientationSetting(OrientationEnum orientation, double position)
        {
            Orientation = orientation;
            Position = position;
            return this;
        }

        public LineAnnotationSetting VerticalAlign(VerticalAlignment alignment)
        {
            VerticalAlignment = alignment;
            return this;
        }

        public LineAnnotationSetting HorizontalAlign(HorizontalAlignment alignment)
        {
            HorizontalAlignment = alignment;
            return this;
        }
    }
}
