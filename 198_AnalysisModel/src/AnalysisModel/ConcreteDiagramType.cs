namespace AnalysisModel
{
	/// <summary>
	/// The shape of a concrete's stress-strain diagram in the nonlinear analysis.
	/// </summary>
	public enum ConcreteDiagramType
	{
		Bilinear,
		BilinearAlt,
		StandardPreAnnexA,
		Rectangle,
	}
}
