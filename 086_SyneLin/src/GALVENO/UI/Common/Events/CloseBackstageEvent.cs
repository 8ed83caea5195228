using Prism.Events;

namespace GALVENO.UI.Common.Events
{
	/// <summary>
	/// Asks the ribbon to close its backstage.
	/// </summary>
	public class CloseBackstageEvent : PubSubEvent
	{
	}
}
