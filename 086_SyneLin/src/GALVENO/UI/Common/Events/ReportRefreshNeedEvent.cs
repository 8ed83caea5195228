using Prism.Events;

namespace GALVENO.UI.Common.Events
{
	/// <summary>
	/// Tells the report tab that the shown report is out of date (its setup changed).
	/// </summary>
	public class ReportRefreshNeedEvent : PubSubEvent
	{
	}
}
