namespace AnalysisModel
{
	/// <summary>
	/// A nonlinear stress-strain diagram of a material of the analysis model, found by its id.
	/// </summary>
	public interface IMaterialDiagram
	{
		int Id { get; set; }
	}
}
