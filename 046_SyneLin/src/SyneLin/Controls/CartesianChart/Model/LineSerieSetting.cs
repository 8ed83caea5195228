using System.Windows.Media;

namespace SyneLin.Controls.CartesianChart.Model
{
    /// <summary>How a line serie is drawn: the line's thickness and brush.</summary>
    public class LineSerieSetting
    {
        public double Thickness { get; set; }

        /// <summary>The line's brush; without one the chart's foreground is used.</summary>
        public Brush Stroke { get; set; }

        public static LineSerieSetting Init(double thickness, Brush stroke)
        {
            return new LineSerieSetting { Thickness = thickness, Stroke = stroke };
        }
    }
}
