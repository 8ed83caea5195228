namespace AnalysisModel
{
	/// <summary>
	/// Design method of the code the connection is checked by.
	/// </summary>
	public enum DesignMethod
	{
		LRFD,
		ASD,
		IEC,
	}
}
