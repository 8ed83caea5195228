/*
 * Holds sorter options as plain get/set properties backed by fields, with no validation of any
 * value.
 */
namespace PrideZa.BIM.Common
{

	public class SorterSettings
	{
		private bool _chainNodes = true;
		/// <summary>
		/// Defaults: EnlargeNodeXout and EnlargeNodeXin start at 1, EnlargeNodeY and EnlargeNodeZ
		/// at 1.1; zero or negative values set later are stored unchanged.
		/// </summary>
		private double _enlargeNodeXout = 1, _enlargeNodeXin = 1, _enlargeNodeY = 1.1, _enlargeNodeZ = 1.1;


		/// <summary>
		/// Pottential grouping parameter
		/// </summary>
		public bool ChainNodes
		{
			get { return _chainNodes; }
			set { _chainNodes = value; }
		}

		public double EnlargeNodeXout
		{
			get { return _enlargeNodeXout; }
			set { _enlargeNodeXout = value; }
		}

		public double EnlargeNodeXin
		{
			get { return _enlargeNodeXin; }
			set { _enlargeNodeXin = value; }
		}

		public double EnlargeNodeY
		{
			get { return _enlargeNodeY; }
			set { _enlargeNodeY = value; }
		}

		public double EnlargeNodeZ
		{
			get { return _enlargeNodeZ; }
			set { _enlargeNodeZ = value; }
		}
	}


}
