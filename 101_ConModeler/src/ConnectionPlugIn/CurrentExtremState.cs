namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// What the check task's tables show for each item (CheckSetupData.CurrentExtremCaseItemData):
	/// the extreme over the load cases (the task starts so) or the actual load case.
	/// </summary>
	public enum CurrentExtremState
	{
		Extreme,
		Current,
	}
}
