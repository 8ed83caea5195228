using System.Windows.Data;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// How the editor draws a polyline or a user diagram as a graph: the converters and names of
	/// its two axes, and whether its points are labelled.
	/// </summary>
	public class GraphShapeDrwSetup
	{
		public IValueConverter AxisXConverter { get; set; }

		public IValueConverter AxisYConverter { get; set; }

		public string AxisXName { get; set; }

		public string AxisYName { get; set; }

		public bool LabelPoints { get; set; }
	}
}
