namespace AnalysisModel
{
	/// <summary>
	/// The kinds of bar elements of the analysis model.
	/// </summary>
	public enum FemElement1DType
	{
		Beam,
		Truss,
		Spring,
		Rigid,
		Blade,
		Tendon,
		TypeLine,
	}
}
