namespace GALVENO.Results
{
	/// <summary>
	/// Which results a drawing shows: the extremes only or every value.
	/// </summary>
	public enum CheckResultsSettings
	{
		Extremes,
		ForAll,
		// What the check services and the presenter's ribbon choose: the limit state shown, all
		// segments of a member, the batch and the EC check runs.
		AllSegments,
		UltimateLimitState,
		Both,
		RibbonDefault,
		BatchCalculations,
		ECCheck,
	}
}
