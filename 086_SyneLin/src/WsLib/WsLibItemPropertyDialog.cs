using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace SyneLin.WsLib
{
	/// <summary>
	/// The dialog of one library item (<see cref="WsLibItemVM"/>): its rows in a property grid, OK (when
	/// the item takes it) and Cancel (the item goes back to its data at the start); the callback gets the
	/// dialog's result when it closes.
	/// </summary>
	public class WsLibItemPropertyDialog : Window
	{
		private readonly WsLibItemVM myItem;
		private readonly Action<bool?> myOnResult;

		public WsLibItemPropertyDialog(WsLibItemVM item, Action<bool?> onResult)
		{
			myItem = item;
			myOnResult = onResult;

			var grid = new SyneLin.Controls.PropertyGrid.PropertyGrid();
			grid.SetBinding(SyneLin.Controls.PropertyGrid.PropertyGrid.ItemsSourceProperty, new Binding(nameof(WsLibItemVM.PropertyList)) { Source = item });
			var ok = new Button { Content = "OK", IsDefault = true, MinWidth = 80, Margin = new Thickness(4) };
			ok.Click += (s, e) =>
			{
				if (!myItem.CanActionOK())
					return;
				myItem.OnOK();
				DialogResult = true;
			};
			var cancel = new Button { Content = "Cancel", IsCancel = true, MinWidth = 80, Margin = new Thickness(4) };
			var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
			buttons.Children.Add(ok);
			buttons.Children.Add(cancel);
			var panel = new DockPanel();
			DockPanel.SetDock(buttons, Dock.Bottom);
			panel.Children.Add(buttons);
			panel.Children.Add(grid);
			Content = panel;
			SizeToContent = SizeToContent.Height;
			WindowStartupLocation = WindowStartupLocation.CenterOwner;
			Owner = Application.Current?.MainWindow;
			Closed += (s, e) =>
			{
				if (DialogResult != true)
					myItem.OnCancel();
				myOnResult?.Invoke(DialogResult);
			};
		}
	}
}
