namespace GALVENO.StructModel.Libraries.Material.ECEN
{
	/// <summary>
	/// The surface of a prestressing steel, which its bond depends on (EN 1992-1-1 8.10.2).
	/// </summary>
	public enum SurfaceCharacteristicType
	{
		Smooth,
		Plain,
		Ribbed,
		Indented,
	}
}
