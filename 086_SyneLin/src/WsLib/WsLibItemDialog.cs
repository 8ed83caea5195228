using System;
using System.Windows;
using System.Windows.Controls;

namespace SyneLin.WsLib
{
    /// <summary>
    /// The dialog of one library item: its rows (the view model's PropertyList) and picture, OK
    /// while the item validates, and Cancel; closing calls back with the dialog's result.
    /// </summary>
    public class WsLibItemDialog : Window
    {
        private readonly WsLibItemVM myViewModel;

        public WsLibItemDialog(WsLibItemVM viewModel, Action<bool?> closed)
        {
            myViewModel = viewModel;
            DataContext = viewModel;
            Width = 600;
            Height = 500;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            var ok = new Button { Content = "OK", IsDefault = true, MinWidth = 80, Margin = new Thickness(4) };
            ok.Click += (s, e) =>
            {
                if (!myViewModel.CanActionOK())
                    return;
                myViewModel.OnOK();
                DialogResult = true;
            };
            var cancel = new Button { Content = "Cancel", IsCancel = true, MinWidth = 80, Margin = new Thickness(4) };
            cancel.Click += (s, e) => myViewModel.OnCancel();

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            DockPanel.SetDock(buttons, Dock.Bottom);
            var panel = new DockPanel();
            panel.Children.Add(buttons);
            panel.Children.Add(new ListBox { ItemsSource = viewModel.PropertyList });
            Content = panel;

            Closed += (s, e) => closed?.Invoke(DialogResult);
        }
    }
}
