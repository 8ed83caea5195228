namespace SyneLin.Connections.Model
{
	/// <summary>
	/// What a plate of the connection model is made as.
	/// </summary>
	public enum PartType
	{
		NotSet,
		BeamEndPlate,
		EndPlate,
		EndPlateOnFlangesBeam,
		GussetPlate,
		Stiffener,
		FlangeOfColumnWidener,
		IBT,
		EndPlateOnFlangesStiffener,
		SegmentPart,
		ColumnWidener,
		Widener,
		PlateFromCssMask,
		MemberStub,
		BasePlate,
		TimberPlate,
		PltConnectionEqualPlate,
		PltInsertedPlate,
		PltTonguePlate,
		PltLidPlate,
		Stub,
		PlugWeld,
		Plate,
		EndPlates
	}
}
