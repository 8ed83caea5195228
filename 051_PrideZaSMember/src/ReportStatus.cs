namespace PrideZa.SMember
{
	/// <summary>
	/// Whether a report was produced (ReportResult).
	/// </summary>
	public enum ReportStatus
	{
		OK,
		Failed,
	}
}
