/*
 * Code-behind for the materials table, whose only logic passes mouse-wheel input up to parent
 * elements.
 */
using GALVENO.UI.Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.AddData
{
	/// <summary>
	/// Interaction logic for MaterialsTableView.xaml
	/// </summary>
	public partial class MaterialsTableView : UserControl
	{
		public MaterialsTableView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Marks the event handled and re-raises a copy on the logical parent. Events that are
		/// already handled pass through untouched, and without a FrameworkElement parent the wheel
		/// is consumed.
		/// </summary>
		private void PropagateMouseWheelEventToParent(object sender, MouseWheelEventArgs e)
		{
			var fe = sender as FrameworkElement;
			if (fe == null || e.Handled)
			{
				return;
			}
			e.Handled = true;

			var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
			{
				RoutedEvent = UIElement.MouseWheelEvent,
				Source = sender
			};
			if (fe.Parent is FrameworkElement)
			{
				(fe.Parent as FrameworkElement).RaiseEvent(eventArg);
			}
		}
	}
}
