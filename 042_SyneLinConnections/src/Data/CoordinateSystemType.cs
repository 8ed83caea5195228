namespace SyneLin.Connections.Data
{
	/// <summary>
	/// ParentCss is zero and is the default when no system is set.
	/// </summary>
	public enum CoordinateSystemType
	{
		ParentCss,
		GlobalCss,

		// Values that files of another version name (BasePlateLibCmd, LibCmdDefines): appended, so stored numbers keep theirs.
		ParentPlate = 2,
		Global = 3,
		HollowSectionBeamCoordinateSystem = 4,
		BuiltUpSectionCentroidCoordinateSystem = 5
	}
}
