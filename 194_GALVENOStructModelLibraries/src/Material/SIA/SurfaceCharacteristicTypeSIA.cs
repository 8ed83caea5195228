namespace GALVENO.StructModel.Libraries.Material.SIA
{
	/// <summary>
	/// The surface of a prestressing steel of SIA 262.
	/// </summary>
	public enum SurfaceCharacteristicTypeSIA
	{
		PlainWire,
		IndentedWire,
		Ribbed,
	}
}
