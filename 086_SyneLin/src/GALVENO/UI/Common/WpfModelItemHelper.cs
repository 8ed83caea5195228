using System.Windows;
using CI.DataModel;

namespace GALVENO.UI.Common
{
	/// <summary>
	/// The routed event by which a control that edits a model item tells its ancestors that the item
	/// changed: a presenter adds a handler and redraws or refreshes what depends on the item; and the
	/// container storage of the model, handed down the element tree to the controls that list its
	/// items.
	/// </summary>
	public static class WpfModelItemHelper
	{
		public static readonly RoutedEvent ModelItemChangedEvent = EventManager.RegisterRoutedEvent(
			"ModelItemChanged", RoutingStrategy.Bubble, typeof(ModelItemChangedEventHandler), typeof(WpfModelItemHelper));

		public static readonly DependencyProperty ContainerStorageProperty = DependencyProperty.RegisterAttached(
			"ContainerStorage", typeof(IContainerStorage), typeof(WpfModelItemHelper), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

		/// <summary>
		/// The project's library controller, handed down the element tree to the lists and
		/// dialogs that pick library items (each adds itself as an owner).
		/// </summary>
		public static readonly DependencyProperty LibraryControllerProperty = DependencyProperty.RegisterAttached(
			"LibraryController", typeof(GALVENO.StructModel.Libraries.ILibraryController), typeof(WpfModelItemHelper), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

		/// <summary>
		/// Whether the controls below an element only show their items and take no edits, handed
		/// down the element tree (each control adds itself as an owner).
		/// </summary>
		public static readonly DependencyProperty ReadOnlyModeProperty = DependencyProperty.RegisterAttached(
			"ReadOnlyMode", typeof(bool), typeof(WpfModelItemHelper), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));
	}
}
