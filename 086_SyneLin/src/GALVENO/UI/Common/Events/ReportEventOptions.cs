namespace GALVENO.UI.Common.Events
{
	/// <summary>
	/// A report action request under the name 026's ribbon gives it: the report command
	/// (<see cref="ReportPayload"/>) with the name of the report control's action to run.
	/// </summary>
	public class ReportEventOptions : ReportPayload
	{
		public ReportEventOptions(string htmlContent)
			: base(htmlContent)
		{
		}
	}
}
