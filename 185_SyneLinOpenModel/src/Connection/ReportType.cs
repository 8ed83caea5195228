namespace SyneLin.OpenModel.Connection
{
	/// <summary>
	/// The kind of report that a connection service is asked to set up.
	/// </summary>
	public enum ReportType
	{
		DetailedCalculationReport,
		OnePageReport,
	}
}
