using System.Windows;

namespace GALVENO.UI.Common
{
	/// <summary>
	/// The routed event by which a control that edits a model item tells its ancestors that the item
	/// changed: a presenter adds a handler and redraws or refreshes what depends on the item.
	/// </summary>
	public static class WpfModelItemHelper
	{
		public static readonly RoutedEvent ModelItemChangedEvent = EventManager.RegisterRoutedEvent(
			"ModelItemChanged", RoutingStrategy.Bubble, typeof(ModelItemChangedEventHandler), typeof(WpfModelItemHelper));
	}
}
