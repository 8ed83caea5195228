namespace CI.ProjectData
{
	/// <summary>
	/// EN 1990's expressions for the combination of actions at the ultimate limit state.
	/// </summary>
	public enum ActionsSettingEc
	{
		/// <summary>Expression 6.10.</summary>
		Eq6_10,

		/// <summary>Expressions 6.10a and 6.10b, the less favourable of the two.</summary>
		Eq6_10ab,
	}
}
