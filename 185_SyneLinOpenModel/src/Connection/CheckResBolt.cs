namespace SyneLin.OpenModel.Connection
{
	/// <summary>
	/// A bolt's check result in a connection's results: its utilisation and the load case that gives it.
	/// </summary>
	public class CheckResBolt
	{
		public string Name { get; set; }
		public double UnityCheck { get; set; }
		public bool CheckStatus { get; set; }
		public int LoadCaseId { get; set; }
	}
}
