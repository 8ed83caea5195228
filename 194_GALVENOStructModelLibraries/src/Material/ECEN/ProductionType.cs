namespace GALVENO.StructModel.Libraries.Material.ECEN
{
	/// <summary>
	/// How a prestressing steel is made: wire (as drawn, stress relieved), strand, hot-rolled or cold-drawn bar.
	/// </summary>
	public enum ProductionType
	{
		WireAS,
		WireDS,
		Strand,
		BarHR,
		BarCD,
	}
}
