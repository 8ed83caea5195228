namespace SyneLin.Controls.PropertyGrid
{
    using System.Collections;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Media;

    /// <summary>
    /// Grid of named values grouped by category, one expander a category, headed by the
    /// DisplayName of the PGCategory of that id where the items hold one. An item is an
    /// IPropertyGridItem, or any other object, whose public properties each become a row. An item
    /// that is an IPropertyGridEditorService builds its own editor; other rows get a list to pick from
    /// for a PGCombo (with its buttons), a check box for a bool and a text box otherwise.
    /// </summary>
    public class PropertyGrid : ContentControl
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            nameof(ItemsSource), typeof(IEnumerable), typeof(PropertyGrid), new PropertyMetadata(null, OnItemsSourceChanged));

        private static Brush accentBrush;

        private readonly StackPanel categories = new StackPanel();

        public PropertyGrid()
        {
            this.Content = new ScrollViewer { Content = this.categories, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
            var expand = new MenuItem { Header = "Expand all" };
            expand.Click += (s, e) => this.ExpandAll();
            var collapse = new MenuItem { Header = "Collapse all" };
            collapse.Click += (s, e) => this.CollapseAll();
            this.MyMenu = new ContextMenu { Items = { expand, collapse } };
        }

        /// <summary>
        /// Gets or sets the items the grid shows.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get => (IEnumerable)this.GetValue(ItemsSourceProperty);
            set => this.SetValue(ItemsSourceProperty, value);
        }

        /// <summary>
        /// Gets or sets the objects the grid shows, as ItemsSource.
        /// </summary>
        public IEnumerable SelectedObjects
        {
            get => this.ItemsSource;
            set => this.ItemsSource = value;
        }

        /// <summary>
        /// Gets or sets the least width of the column of names.
        /// </summary>
        public double MinWidthPropertyName { get; set; }

        /// <summary>
        /// Gets or sets the grid's context menu (expand and collapse all); null leaves the grid without one.
        /// </summary>
        public ContextMenu MyMenu
        {
            get => this.ContextMenu;
            set => this.ContextMenu = value;
        }

        /// <summary>
        /// Frames the categories of the grids built from now on in the program's accent colour.
        /// </summary>
        public static void SetNewStyle(Color accentColor)
        {
            var brush = new SolidColorBrush(accentColor);
            brush.Freeze();
            accentBrush = brush;
        }

        public void ExpandAll() => this.SetExpanded(true);

        public void CollapseAll() => this.SetExpanded(false);

        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = (PropertyGrid)d;
            if (e.OldValue is INotifyCollectionChanged oldItems)
            {
                oldItems.CollectionChanged -= grid.OnItemsChanged;
            }

            if (e.NewValue is INotifyCollectionChanged newItems)
            {
                newItems.CollectionChanged += grid.OnItemsChanged;
            }

            grid.Rebuild();
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => this.Rebuild();

        private void SetExpanded(bool expanded)
        {
            foreach (var expander in this.categories.Children.OfType<Expander>())
            {
                expander.IsExpanded = expanded;
            }
        }

        private void Rebuild()
        {
            this.categories.Children.Clear();
            var rows = (this.ItemsSource ?? new object[0]).Cast<object>().SelectMany(o => o is IPropertyGridItem item
                ? new[] { item }
                : o.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0).Select(p => (IPropertyGridItem)new PGItem(p.Name, o) { Category = o.GetType().Name })).ToList();
            var headers = rows.OfType<PGCategory>().GroupBy(c => c.Id ?? string.Empty).ToDictionary(g => g.Key, g => g.Last().DisplayName);
            foreach (var category in rows.Where(r => r.Show && !(r is PGCategory)).GroupBy(r => r.Category ?? string.Empty))
            {
                var table = new Grid();
                table.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto, MinWidth = this.MinWidthPropertyName });
                table.ColumnDefinitions.Add(new ColumnDefinition());
                foreach (var row in category)
                {
                    var label = new PropertyGridLabel { Content = row.DisplayName };
                    var editor = row is IPropertyGridEditorService service ? service.CreateEditor(row, label) : CreateEditor(row, label);
                    table.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                    Grid.SetRow(label, table.RowDefinitions.Count - 1);
                    Grid.SetRow(editor, table.RowDefinitions.Count - 1);
                    Grid.SetColumn(editor, 1);
                    table.Children.Add(label);
                    table.Children.Add(editor);
                }

                var expander = new Expander { Header = headers.TryGetValue(category.Key, out var header) ? header : category.Key, Content = table, IsExpanded = true };
                if (accentBrush != null)
                {
                    expander.BorderBrush = accentBrush;
                }

                this.categories.Children.Add(expander);
            }
        }

        private static ValueEditorBase CreateEditor(IPropertyGridItem row, PropertyGridLabel label)
        {
            if (row.PropertyType == typeof(UserDefinedCombo))
            {
                return new UserDefinedCombo(label, row);
            }

            var mode = row.CanWrite ? BindingMode.TwoWay : BindingMode.OneWay;
            FrameworkElement editor;
            if (row is PGCombo combo)
            {
                // A list row: its items to pick from, shown by DisplayMemberPath, the value written
                // by SelectedValuePath (the item itself without one), and the buttons of a row that has them.
                var box = new ComboBox { ItemsSource = combo.Items, DisplayMemberPath = combo.DisplayMemberPath, SelectedValuePath = combo.SelectedValuePath, IsEnabled = row.CanWrite };
                box.SetBinding(string.IsNullOrEmpty(combo.SelectedValuePath) ? Selector.SelectedItemProperty : Selector.SelectedValueProperty, new Binding(nameof(row.Value)) { Source = row, Mode = mode });
                var panel = new DockPanel();
                foreach (var button in (combo as PGComboButtons)?.Buttons ?? new PGComboButtons.ComboButton[0])
                {
                    var element = new Button { Content = button.Caption, Command = button.Command, CommandParameter = button.CommandParameter };
                    DockPanel.SetDock(element, Dock.Right);
                    panel.Children.Add(element);
                }

                panel.Children.Add(box);
                editor = panel;
            }
            else if (row.PropertyType == typeof(bool))
            {
                editor = new CheckBox { IsEnabled = row.CanWrite, VerticalAlignment = VerticalAlignment.Center };
                editor.SetBinding(CheckBox.IsCheckedProperty, new Binding(nameof(row.Value)) { Source = row, Mode = mode });
            }
            else
            {
                editor = new TextBox { IsReadOnly = !row.CanWrite };
                editor.SetBinding(TextBox.TextProperty, new Binding(nameof(row.Value)) { Source = row, Mode = mode, UpdateSourceTrigger = UpdateSourceTrigger.LostFocus });
            }

            return new CustomValueEditor(label, row, editor);
        }
    }
}
