namespace SyneLin.Controls.CartesianChart.Model
{
    /// <summary>A point of a chart's serie.</summary>
    public class ChartPoint : IChartPoint
    {
        public ChartPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; private set; }

        public double Y { get; private set; }
    }
}
