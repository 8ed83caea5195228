namespace PrideZa.ConDesignProposer.Common
{
	public enum AnchoringType
	{
		None = 0,
		BasePlate = 1,
		AnchorBolt = 2,
	}
	/// <summary>
	/// Anchoring count and kind; None is zero.
	/// </summary>
	public class Anchoring
	{
		public int Count { get; set; }

		public AnchoringType AnchoringType { get; set; }
	}
}
