using Prism.Events;

namespace GALVENO.UI.Common.Events
{
	/// <summary>
	/// Carries the text that the main window shows in its title: the open project's name.
	/// </summary>
	public class WindowTitleEvent : PubSubEvent<string>
	{
	}
}
