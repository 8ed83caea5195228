using System.Collections.Generic;
using SyneLin.OpenModel.Message;

namespace SyneLin.OpenModel.Connection
{
	public class ConnectionCheckRes
	{
		public string Name { get; set; }
		public string ConnectionID { get; set; }
		public OpenMessages Messages { get; set; }
		public List<CheckResSummary> CheckResSummary { get; set; } = new List<CheckResSummary>();
	}
}
