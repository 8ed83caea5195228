namespace SyneLin.OpenModel
{
	public enum Symmetry
	{
		None,
		Asymmetrical,
		Symmetry,
		Symmetric,
		Symmetrical,
		SymmetryId,
		Full,
		Line,
		PointSymmetric
	}
}
