using Prism.Events;

namespace GALVENO.UI.Common.Events
{
	/// <summary>
	/// Shows a message in the program's status bar.
	/// </summary>
	public class StatusMessageEvent : PubSubEvent<StatusMessagePayload>
	{
	}
}
