using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace SyneLin.Controls
{
	/// <summary>
	/// Lets an inner element, such as a nested list, pass wheel scrolling up to its parents.
	/// </summary>
	public sealed class BubbleScrollEvent : Behavior<UIElement>
	{
		public BubbleScrollEvent()
		{
		}

		/// <summary>
		/// When overridden in a derived class, is called after the behavior is attached to an AssociatedObject.
		/// </summary>
		protected override void OnAttached()
		{
			base.OnAttached();
			AssociatedObject.PreviewMouseWheel += AssociatedObject_PreviewMouseWheel;

		}
		/// <summary>
		/// When overridden in a derived class, is called when the behavior is being detached from its AssociatedObject, but before it has actually occurred.
		/// </summary>
		protected override void OnDetaching()
		{
			// Unsubscribed before base.OnDetaching while AssociatedObject is still set.
			AssociatedObject.PreviewMouseWheel -= AssociatedObject_PreviewMouseWheel;
			base.OnDetaching();

		}

		private void AssociatedObject_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
		{
			// Marking the preview event handled stops the inner element from consuming the wheel.
			// A new bubbling MouseWheel event with the same delta is then raised, so ancestors
			// scroll instead.
			e.Handled = true;
			var e2 = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
			{
				RoutedEvent = UIElement.MouseWheelEvent
			};

			AssociatedObject.RaiseEvent(e2);
		}
	}
}
