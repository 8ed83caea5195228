namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// The stress-strain diagram of a concrete at elevated temperature.
	/// </summary>
	public enum ConcFireDiagramType
	{
		Other,
	}
}
