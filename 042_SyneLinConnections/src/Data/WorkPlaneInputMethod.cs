namespace SyneLin.Connections.Data
{
	/// <summary>
	/// Rotations is the zero member, so an unset value means input by rotations.
	/// </summary>
	public enum WorkPlaneInputMethod
	{
		Rotations, ByNormalVector,

		// Values that files of another version name (LibCmdDefines, WorkPlaneCmd): appended, so stored numbers keep theirs.
		ByRotation = 2,
		ByNormal = 3,
		eRotation = 4,
		eVector = 5
	}
}
