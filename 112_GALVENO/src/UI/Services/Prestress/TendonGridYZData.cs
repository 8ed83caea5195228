namespace GALVENO.UI.Services.Prestress
{
	public class TendonGridYZData
	{
		public TendonGridYZData()
		{
		}

		public string Level
		{
			get;
			set;
		}

		public double Vertical
		{
			get;
			set;
		}

		public double? VerticalFromMin
		{
			get;
			set;
		}

		public double? VerticalFromMax
		{
			get;
			set;
		}
	}
}
