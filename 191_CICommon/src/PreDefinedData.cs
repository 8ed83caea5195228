namespace CI.Common
{
	/// <summary>
	/// Items of the licence's data that 105's single-check window reads from <see cref="DE"/>: the
	/// tendon restriction (nonzero turns tendon editing off) and the cross-section strengthening
	/// licence (nonzero: licensed). The licence library's numbers are not in the tree; they follow CiId's.
	/// </summary>
	public enum PreDefinedData
	{
		TendonIdPc = CiId.pccAdvancedUser + 1,
		CssLicence,
	}
}
