using Prism.Events;

namespace GALVENO.UI.Common.Events
{
	/// <summary>
	/// Asks the report views to run one of their report control's actions (print, export, ...).
	/// </summary>
	public class ReportEvent : PubSubEvent<ReportEventOptions>
	{
	}
}
