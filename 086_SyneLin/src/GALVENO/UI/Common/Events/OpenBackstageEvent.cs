using Prism.Events;

namespace GALVENO.UI.Common.Events
{
	/// <summary>
	/// Asks the ribbon to open its backstage on the given page.
	/// </summary>
	public class OpenBackstageEvent : PubSubEvent<BackstagePage>
	{
	}
}
