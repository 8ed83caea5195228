using System.Collections.Generic;
using SyneLin.OpenModel.Message;

namespace SyneLin.OpenModel.Connection
{
	public class ConnectionCheckRes
	{
		public string Name { get; set; }
		public System.Guid ConnectionID { get; set; }
		public OpenMessages Messages { get; set; }
		public List<CheckResSummary> CheckResSummary { get; set; } = new List<CheckResSummary>();
		public List<CheckResPlate> CheckResPlate { get; set; } = new List<CheckResPlate>();
		public List<CheckResWeld> CheckResWeld { get; set; } = new List<CheckResWeld>();
		public List<CheckResBolt> CheckResBolt { get; set; } = new List<CheckResBolt>();
		public List<CheckResAnchor> CheckResAnchor { get; set; } = new List<CheckResAnchor>();
		public List<CheckResConcreteBlock> CheckResConcreteBlock { get; set; } = new List<CheckResConcreteBlock>();
	}
}
