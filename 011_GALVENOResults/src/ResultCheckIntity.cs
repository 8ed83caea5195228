namespace GALVENO.Results
{
	/// <summary>
	/// What the items of a results selection stand for: members themselves, or design members
	/// whose results are read on their members.
	/// </summary>
	public enum ResultCheckIntity
	{
		Member,
		DesignMember
	}
}
