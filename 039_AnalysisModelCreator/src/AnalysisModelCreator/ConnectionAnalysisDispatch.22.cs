namespace AnalysisModelCreator
{
	/// <summary>
	/// Dispatch of the connection analysis model.
	/// </summary>
	public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
	{
	}
}
