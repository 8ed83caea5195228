using Prism.Events;

namespace GALVENO.UI.Common.Events
{
	/// <summary>
	/// The event by which the user asks the running calculation to stop.
	/// </summary>
	public class CancelEvent : PubSubEvent
	{
	}
}
