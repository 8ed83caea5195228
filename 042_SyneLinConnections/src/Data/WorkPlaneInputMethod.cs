namespace SyneLin.Connections.Data
{
	/// <summary>
	/// Rotations is the zero member, so an unset value means input by rotations.
	/// </summary>
	public enum WorkPlaneInputMethod
	{
		Rotations, ByNormalVector,

		// Values that files of another version name (LibCmdDefines, WorkPlaneCmd): appended, so stored numbers keep theirs; a second name of one of its own values stands for that value.
		ByRotation = Rotations,
		ByNormal = ByNormalVector,
		eRotation = Rotations,
		eVector = ByNormalVector
	}
}
