using Prism.Events;

namespace GALVENO.UI.Common.Events
{
	/// <summary>
	/// Asks the report views to build the report again.
	/// </summary>
	public class ReportRefreshEvent : PubSubEvent<ReportRefreshPayload>
	{
	}
}
