namespace PrideZa.Spreadsheets.Abstractions
{
	/// <summary>
	/// One series of a chart: x values from one range, y values from another.
	/// </summary>
	public class ChartSeries
	{
		public ChartSeries(string name, CellRange xValues, CellRange yValues)
		{
			Name = name;
			XValues = xValues;
			YValues = yValues;
		}

		public string Name { get; }

		public CellRange XValues { get; }

		public CellRange YValues { get; }

		public bool ShowSeriesNameLabel { get; set; }

		public double DataLabelSize { get; set; }
	}
}
