namespace PrideZa.ConDesignProposer.Common
{
	/// <summary>
	/// Records how many stiffeners a connection uses; OperationsInfo.Stiffener holds it.
	/// </summary>
	public class Stiffener
	{
		public int Count { get; set; }
	}
}
