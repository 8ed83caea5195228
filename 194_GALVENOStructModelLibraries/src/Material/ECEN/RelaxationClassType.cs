namespace GALVENO.StructModel.Libraries.Material.ECEN
{
	/// <summary>
	/// The relaxation class of a prestressing steel (EN 1992-1-1 3.3.2(4)).
	/// </summary>
	public enum RelaxationClassType
	{
		Wire,
		StrandLowRelaxation,
		Bar,
	}
}
