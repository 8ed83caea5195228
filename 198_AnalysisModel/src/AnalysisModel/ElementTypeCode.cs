namespace AnalysisModel
{
	/// <summary>
	/// The type code of a finite element.
	/// </summary>
	public enum ElementTypeCode
	{
		BEAMRIGID,
	}
}
