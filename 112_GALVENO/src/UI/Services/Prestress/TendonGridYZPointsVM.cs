using System.Collections.Generic;

namespace GALVENO.UI.Services.Prestress
{
	public class TendonGridYZPointsVM
	{
		public TendonGridYZPointsVM()
		{
		}

		public string Plane
		{
			get;
			set;
		}

		public string LevelFrom
		{
			get;
			set;
		}

		public List<TendonGridYZData> Levels
		{
			get;
			set;
		}

		public List<TendonGridYZLine> Intersections
		{
			get;
			set;
		}
	}
}
