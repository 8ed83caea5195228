namespace CI.Common
{
	/// <summary>
	/// Items of the licence's data that the programs read from <see cref="DE"/>: the licence's
	/// identification and whether it is a trial or an education licence. The licence library's
	/// numbers of these items are not in the tree; they are numbered here in order.
	/// </summary>
	public enum DEItm : ushort
	{
		iLicIndentific,
		iLicIsTrial,
		iLicIsEducationLicense,
	}
}
