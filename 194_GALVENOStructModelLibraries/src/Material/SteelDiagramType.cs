namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>The stress-strain diagram of structural steel: bilinear, or the user's own points.</summary>
	public enum SteelDiagramType
	{
		Bilinear,
		TskV
	}
}
