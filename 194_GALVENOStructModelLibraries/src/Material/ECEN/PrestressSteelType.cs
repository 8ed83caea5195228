namespace GALVENO.StructModel.Libraries.Material.ECEN
{
	/// <summary>
	/// The kind of a prestressing steel: wire, strand of several wires, ribbed or indented bar, passive wires...
	/// </summary>
	public enum PrestressSteelType
	{
		Wire,
		MultiWire,
		Ribbed,
		Indented,
		MuWiPassive,
		SeWiPassive,
		GEWI,
		FKnitting,
	}
}
