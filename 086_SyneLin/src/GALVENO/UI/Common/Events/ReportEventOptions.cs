namespace GALVENO.UI.Common.Events
{
	/// <summary>
	/// A report action request: the name of the report control's action to run, as the ribbon's
	/// command gives it.
	/// </summary>
	public class ReportEventOptions
	{
		public ReportEventOptions(string htmlContent)
		{
			HtmlContent = htmlContent;
		}

		public string HtmlContent { get; }
	}
}
