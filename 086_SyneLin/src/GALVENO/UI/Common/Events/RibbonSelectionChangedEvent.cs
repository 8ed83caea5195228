using Prism.Events;

namespace GALVENO.UI.Common.Events
{
	/// <summary>
	/// The ribbon's selected tab changed; the payload names the tab's content (null for none).
	/// </summary>
	public class RibbonSelectionChangedEvent : PubSubEvent<string>
	{
	}
}
