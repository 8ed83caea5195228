namespace SyneLin.Connections.Data
{
	/// <summary>
	/// Rotations is the zero member, so an unset value means input by rotations.
	/// </summary>
	public enum WorkPlaneInputMethod
	{
		Rotations, ByNormalVector,
		ByRotation = Rotations,
		ByNormal = ByNormalVector,
	}
}
