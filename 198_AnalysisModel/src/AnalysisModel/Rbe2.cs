using System.Collections.Generic;

namespace AnalysisModel
{
	/// <summary>
	/// A rigid link: the slave nodes follow the master node rigidly.
	/// </summary>
	public class Rbe2
	{
		public int Index { get; set; }

		public int MasterNodeId { get; set; }

		public List<int> SlaveNodes { get; } = new List<int>();

		public ElementTypeCode TypeCode { get; set; }
	}
}
