namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>The stress-strain diagram of reinforcing steel at high temperature.</summary>
	public enum ReinfFireDiagramType
	{
		BilinearWithInclinedBranch,
		BilinearWithoutInclinedBranch,
		PlainBar
	}
}
