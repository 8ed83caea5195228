namespace GALVENO.UI.Common.Events
{
	/// <summary>
	/// A report refresh request: whether the report is built again even where one exists.
	/// </summary>
	public class ReportRefreshPayload
	{
		public ReportRefreshPayload(bool forceRefresh)
		{
			ForceRefresh = forceRefresh;
		}

		public bool ForceRefresh { get; }
	}
}
