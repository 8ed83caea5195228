namespace PrideZa.ConnectionBasicTypes.Data
{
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
		Bolt2Bolt,
		Bolt2Plate,
		WeldingSizeConflict,
		WeldHeightMinimum,
		WeldHeightMaximum,
		WeldLengthMinimum,
		BoltMaximalGripLength,
		EdgeDistance
	}
}
