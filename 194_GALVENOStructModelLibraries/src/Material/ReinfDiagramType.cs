namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>The stress-strain diagram of reinforcing steel.</summary>
	public enum ReinfDiagramType
	{
		InclinedBranch,
		Bilinear,
		BilinearHorizontal,
		BilinearInclined,
		BilinearWithInclinedBranch,
		BilinearWithInclinedBranchECEN,
		BilinearWithoutInclinedBranch,
		BilinearWithoutInclinedBranchECEN,
		HorizontalTopBranch,
		InclinedTopBranch,
		UserDefinedCurveCSN,
		rdtBiLinear_3A,
		rdtBiLinear_3B,
		rdtBiLinear_3C
	}
}
