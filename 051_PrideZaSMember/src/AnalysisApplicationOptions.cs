namespace PrideZa.SMember
{
	/// <summary>
	/// The member app's analysis options: whether the analysis ends with a report (the member
	/// module sets it when it starts).
	/// </summary>
	public static class AnalysisApplicationOptions
	{
		public static bool CreateReport { get; set; }
	}
}
