namespace GALVENO.StructModel.Libraries.Material.SIA
{
	/// <summary>
	/// The kind of a prestressing steel of SIA 262.
	/// </summary>
	public enum PrestressSteelTypeSIA
	{
		WireTendons,
		StrandTendons,
		BarTendons,
	}
}
