using Prism.Events;

namespace GALVENO.UI.Common.Events
{
	/// <summary>
	/// A command of the report tab (print, export, ...) for the report's html view to run.
	/// </summary>
	public class ReportEvent : PubSubEvent<ReportPayload>
	{
	}
}
