namespace CI.Common
{
	/// <summary>
	/// Items of the licence's data that the programs read from <see cref="DE"/> by number: the
	/// licensed modules. The licence library's numbers are not in the tree; they follow DEItm's.
	/// </summary>
	public enum CiId
	{
		pccAdvancedUser = DEItm.iLicIsEducationLicense + 1,
	}
}
