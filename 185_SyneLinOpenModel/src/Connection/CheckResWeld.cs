using System.Collections.Generic;

namespace SyneLin.OpenModel.Connection
{
	/// <summary>
	/// A weld's check result in a connection's results: its utilisation and the load case that gives it.
	/// </summary>
	public class CheckResWeld
	{
		public string Name { get; set; }
		public int Id { get; set; }
		public double UnityCheck { get; set; }
		public bool CheckStatus { get; set; }
		public int LoadCaseId { get; set; }
		public List<int> Items { get; set; }
	}
}
