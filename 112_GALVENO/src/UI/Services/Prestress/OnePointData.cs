using System.Windows;

namespace GALVENO.UI.Services.Prestress
{
	public class OnePointData
	{
		public OnePointData()
		{
		}

		public int Index { get; set; }

		public Point RealPoint { get; set; }

		public TendonSpanPointData Point { get; set; }
	}
}
