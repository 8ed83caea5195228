namespace PrideZa.ConnectionBasicTypes.Check.Anchors
{
	/// <summary>
	/// A design code's calculator of one anchor in one load case. It runs the checks that the
	/// anchorage type of its result picks (<see cref="AnchorageTypeFactory.GetAnchorageType"/>).
	/// </summary>
	public interface IAnchorCalculator
	{
		void ExecuteChecks();
	}
}
