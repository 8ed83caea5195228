namespace GALVENO.UI.Common.Events
{
	/// <summary>
	/// The report events' payloads made from what the report tab's commands are handed.
	/// </summary>
	public static class ReportMessages
	{
		/// <summary>A refresh request, forced or not.</summary>
		public static ReportRefreshPayload ToMessage(this bool forceRefresh)
		{
			return new ReportRefreshPayload(forceRefresh);
		}

		/// <summary>A report command, by the name of the html view's method that runs it.</summary>
		public static ReportPayload ToMessage(this string command)
		{
			return new ReportPayload(command);
		}
	}
}
