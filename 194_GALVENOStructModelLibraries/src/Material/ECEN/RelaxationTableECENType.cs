namespace GALVENO.StructModel.Libraries.Material.ECEN
{
	/// <summary>
	/// Where the relaxation of a prestressing steel comes from: its class or a table.
	/// </summary>
	public enum RelaxationTableECENType
	{
		ByClass,
	}
}
