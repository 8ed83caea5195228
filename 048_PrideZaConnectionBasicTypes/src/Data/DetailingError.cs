namespace PrideZa.ConnectionBasicTypes.Data
{
	/// <summary>
	/// A detailing rule a connector or weld breaks. The detailing calculators name the rules by
	/// their own names, which are the report's rules under another name (the report writes each
	/// error by the names it switches on).
	/// </summary>
	public enum DetailingError
	{
		ConnectorTooCloseToConnector,
		ConnectorTooCloseToPlateEdge,
		ConnectorTooCloseToPlateEdge2,
		IncorrectWeldGap,
		IncorrectWeldGap2,
		IncorrectWeldGap3,
		GripTooBig,
		CannotBeExecuted,
		Bolt2Bolt = ConnectorTooCloseToConnector,
		Bolt2Plate = ConnectorTooCloseToPlateEdge,
		WeldingSizeConflict = CannotBeExecuted,
		WeldHeightMinimum = IncorrectWeldGap,
		WeldHeightMaximum = IncorrectWeldGap2,
		WeldLengthMinimum = IncorrectWeldGap3,
		BoltMaximalGripLength = GripTooBig,
		EdgeDistance = ConnectorTooCloseToPlateEdge
	}
}
