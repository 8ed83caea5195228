namespace GALVENO.StructModel.Libraries.Material
{
	public enum ReinfDiagramType
	{
	}
}
