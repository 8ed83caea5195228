namespace GALVENO.UI.Services.Prestress
{
	public class TendonGridYZLine
	{
		public TendonGridYZLine()
		{
		}

		public string TendonName
		{
			get;
			set;
		}

		public double Xbeam
		{
			get;
			set;
		}

		public double Yaxis
		{
			get;
			set;
		}

		public double? YfromMin
		{
			get;
			set;
		}

		public double? YfromMax
		{
			get;
			set;
		}
	}
}
