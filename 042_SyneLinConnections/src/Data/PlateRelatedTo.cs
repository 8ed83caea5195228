namespace SyneLin.Connections.Data
{
	/// <summary>
	/// Ordinals start at zero with Joint, which is therefore the default value.
	/// </summary>
	public enum PlateRelatedTo
	{
		Joint,Member,Plate,CoordSys,

		// Values that files of another version name (AddDimLines.TongueGeneralPlate, ConDataProviderService.ParametersLoads, SceneBuilderTasks): appended, so stored numbers keep theirs.
		Material = 4,
		PlateEdge = 5,
		XandZmax_Member = 6,
		Xmax_Member = 7,

		// Values that files of another version name (ConDataExtend, GeneralPlateLibCmd): appended, so stored numbers keep theirs.
		JointConnection = 8,
		BeamLocation = 9,
		PlateLocation = 10,
		Lcs = 11,
		ColumnWeb = 12,
		ColumnFlange = 13
	}
}
