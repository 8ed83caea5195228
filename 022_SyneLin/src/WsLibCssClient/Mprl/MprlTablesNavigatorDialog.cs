namespace SyneLin.WsLibCssClient.Mprl
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;

    /// <summary>
    /// The MPRL navigator's dialog: the listed tables on the left, the selected table's elements
    /// on the right. OK hands the selected table, with the element picked in it, to the callback
    /// (and closes with a true result); Cancel hands null (and closes with a false one).
    /// </summary>
    public class MprlTablesNavigatorDialog : Window
    {
        private readonly ListTableVM<string> tables;
        private readonly Action<TableVM> onSelect;

        public MprlTablesNavigatorDialog(ListTableVM<string> tables, string title, Action<TableVM> onSelect, bool isDefaultBtn)
        {
            this.tables = tables;
            this.onSelect = onSelect;
            Title = title;
            Width = 600;
            Height = 400;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            DataContext = tables;

            var tableList = new ListBox { DisplayMemberPath = "Table.Name" };
            tableList.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Tables"));
            tableList.SetBinding(Selector.SelectedItemProperty, new Binding("SelectedTable") { Mode = BindingMode.TwoWay });
            var elementList = new ListBox();
            elementList.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("SelectedTable.Elements"));
            elementList.SetBinding(Selector.SelectedItemProperty, new Binding("SelectedTable.TableVersion") { Mode = BindingMode.TwoWay });

            var ok = new Button { Content = "OK", Width = 80, Margin = new Thickness(4), IsDefault = isDefaultBtn };
            ok.Click += (s, e) => Finish(true);
            var cancel = new Button { Content = "Cancel", Width = 80, Margin = new Thickness(4), IsCancel = true };
            cancel.Click += (s, e) => Finish(false);
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);

            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetColumn(elementList, 1);
            Grid.SetRow(buttons, 1);
            Grid.SetColumnSpan(buttons, 2);
            grid.Children.Add(tableList);
            grid.Children.Add(elementList);
            grid.Children.Add(buttons);
            Content = grid;
        }

        /// <summary>The table picked when the dialog closed with OK; null otherwise.</summary>
        public TableVM SelectedTable { get; private set; }

        private void Finish(bool confirmed)
        {
            SelectedTable = confirmed ? tables.SelectedTable : null;
            DialogResult = confirmed;
            onSelect?.Invoke(SelectedTable);
        }
    }
}
