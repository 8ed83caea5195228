namespace GALVENO.Results
{
	/// <summary>
	/// Which results a drawing shows: the extremes only or every value.
	/// </summary>
	public enum CheckResultsSettings
	{
		Extremes,
		ForAll,
	}
}
