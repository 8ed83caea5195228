namespace GALVENO.StructModel.Libraries.Material
{
	public enum SteelDiagramType
	{
	}
}
