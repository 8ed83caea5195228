namespace SyneLin.OpenModel.Connection
{
	public class CheckResSummary
	{
		public string Name { get; set; }
		public double CheckValue { get; set; }
		public bool CheckStatus { get; set; }
		public string UnityCheckMessage { get; set; }
	}
}
