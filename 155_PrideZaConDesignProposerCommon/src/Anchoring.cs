namespace PrideZa.ConDesignProposer.Common
{
	public enum AnchoringType
	{
		None = 0,
		BasePlate = 1,
		AnchorBolt = 2,

		// Values that files of another version name (ConTypologyFactory.OperationsInfo): appended, so stored numbers keep theirs.
		CONCRETE = 3,
		JOINT = 4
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
