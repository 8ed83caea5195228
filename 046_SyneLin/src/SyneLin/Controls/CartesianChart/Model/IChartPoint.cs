namespace SyneLin.Controls.CartesianChart.Model
{
    /// <summary>A point of a chart's serie, in the units of its axes.</summary>
    public interface IChartPoint
    {
        double X { get; }

        double Y { get; }
    }
}
