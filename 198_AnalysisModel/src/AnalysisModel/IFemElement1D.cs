namespace AnalysisModel
{
	/// <summary>
	/// A bar element between two nodes.
	/// </summary>
	public interface IFemElement1D : IAnalysisElemBase
	{
		int BeginNodeId { get; set; }

		int EndNodeId { get; set; }

		double Length { get; set; }
	}
}
