namespace SyneLin.OpenModel.Material
{
	public enum SteelDiagramType
	{
		Bilinear,
		TskV
	}
}
