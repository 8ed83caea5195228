using Prism.Events;

namespace GALVENO.UI.Common
{
	/// <summary>
	/// Asks a service's navigator to go back to a page: the payload is a <see cref="NavigatorSetting"/>
	/// (the expander and button to make active) or a text the navigator knows ("ResetNavigator", "1.3").
	/// </summary>
	public class ResetControlEvent : PubSubEvent<object>
	{
	}
}
