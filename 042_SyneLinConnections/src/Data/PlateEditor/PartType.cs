namespace SyneLin.Connections.Data.PlateEditor
{
	/// <summary>
	/// Which plate of an operation the plate editor works on. The editor's client and the
	/// connection service pass it to each other as its int value.
	/// </summary>
	public enum PartType
	{
		Default,
		Main,
		Plate,
		EndPlate,
		BeamEndPlate,
		EndPlateOnFlanges,
		GussetPlate,
		Gusset,
		Fin,
		Flange,
		Stiffener,
		TonguePlate,
		Tongue,
		LidPlate,
		Lid,
		InsertedPlate,
		Widener,
		ColumnWidener,
		FlangeOfColumnWidener,
		MemberStub,
		Anchors_LoadedPlate_Beam_1,
		Anchors_LoadedPlate_Beam_2,
		BasePlate,
		EndPlates,
	}
}
