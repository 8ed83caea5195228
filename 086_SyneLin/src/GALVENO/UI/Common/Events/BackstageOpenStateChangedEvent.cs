using Prism.Events;

namespace GALVENO.UI.Common.Events
{
	/// <summary>
	/// Published by the ribbon when its backstage opens (true) or closes (false).
	/// </summary>
	public class BackstageOpenStateChangedEvent : PubSubEvent<bool>
	{
	}
}
