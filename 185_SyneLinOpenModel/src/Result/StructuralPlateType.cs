namespace SyneLin.OpenModel.Result
{
	/// <summary>
	/// Whether a meshed region of a connection is a plate or a weld.
	/// </summary>
	public enum StructuralPlateType
	{
		Plate,
		Welds,
	}
}
