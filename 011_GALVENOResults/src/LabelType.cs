namespace GALVENO.Results
{
	/// <summary>
	/// Which labels a results drawing shows: all, the values, or the extreme design ratios.
	/// </summary>
	public enum LabelType
	{
		All,
		Value,
		MinMaxDesignRatioLabel,
	}
}
