using System.Collections.Generic;

namespace PrideZa.Spreadsheets.Abstractions
{
	/// <summary>
	/// A scatter chart of a sheet: its place and size, its look, and its series of cell ranges.
	/// </summary>
	public class ChartDefinition
	{
		public int TopRow { get; set; }

		public int WidthPx { get; set; }

		public int HeightPx { get; set; }

		public double PlotAreaFraction { get; set; }

		public bool ShowLegend { get; set; }

		public bool ShowGridlines { get; set; }

		public bool ShowAxes { get; set; }

		/// <summary>
		/// Both axes run from minus to plus this value.
		/// </summary>
		public double AxisMax { get; set; }

		public List<ChartSeries> Series { get; } = new List<ChartSeries>();
	}
}
