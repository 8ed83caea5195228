namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// The values of an optimized reinforcement group, by their index in the group's values.
	/// </summary>
	public enum OptimizedAreaFlag
	{
		/// <summary>The optimized area of the group (in the directions x and y).</summary>
		AREA_CX_CY = 0
	}
}
