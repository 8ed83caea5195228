/*
 * Supplies a property grid row whose editor is a WPF ComboBox. ItemsSource, DisplayMemberPath and
 * SelectedValuePath are dependency properties on the row, so callers can set or bind them.
 * CreateEditor builds a ComboBox, makes the given grid item its DataContext and binds the list,
 * display path, value path and selected value to that item's properties by name. The selected
 * value is bound to the item's Value, and Selector binds SelectedValue two-way by default, so
 * picking an entry writes into Value.
 */
using SyneLin.Controls.PropertyGrid;
using PrideZa.ConDesignProposer.Common;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ConDesignBrowserUI.PropertyGrid
{
    internal class ComboBoxPGItem : PGItem, IPropertyGridEditorService
    {
        /// <summary>
        /// Null by default, so the editor shows no entries until a caller sets or binds this.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource",
            typeof(IEnumerable),
            typeof(ComboBoxPGItem),
            new PropertyMetadata(null));
        public static readonly DependencyProperty DisplayMemberPathProperty = DependencyProperty.Register("DisplayMemberPath",
            typeof(string),
            typeof(ComboBoxPGItem),
            new PropertyMetadata(null));
        public static readonly DependencyProperty SelectedValuePathProperty = DependencyProperty.Register("SelectedValuePath",
            typeof(string),
            typeof(ComboBoxPGItem),
            new PropertyMetadata(null));

        /// <summary>
        /// valuePropertyName and parent go to the base class first; display name and category are
        /// set afterwards.
        /// </summary>
        public ComboBoxPGItem(string category, string valuePropertyName, string displayName, object parent)
            : base(valuePropertyName, parent)
        {
            this.DisplayName = displayName;
            base.Category = category;
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)this.GetValue(ItemsSourceProperty);
            set => this.SetValue(ItemsSourceProperty, value);
        }

        public string DisplayMemberPath
        {
            get => (string)this.GetValue(DisplayMemberPathProperty);
            set => this.SetValue(DisplayMemberPathProperty, value);
        }

        public string SelectedValuePath
        {
            get => (string)this.GetValue(SelectedValuePathProperty);
            set => this.SetValue(SelectedValuePathProperty, value);
        }

        /// <summary>
        /// The paths are resolved against DataContext, so the values come from pgItem and not from
        /// this instance; they reach the properties above only when pgItem is this row or has
        /// properties with the same names.
        /// </summary>
        public ValueEditorBase CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label)
        {
            ComboBox comboBox = new ComboBox { VerticalAlignment = VerticalAlignment.Stretch };
            comboBox.Uid = "comboBoxId";
            // One-way, so the combo box never writes its list back; the other bindings keep their
            // default modes.
            comboBox.SetBinding(ComboBox.ItemsSourceProperty, new Binding("ItemsSource") { Mode = BindingMode.OneWay });
            comboBox.SetBinding(ComboBox.DisplayMemberPathProperty, new Binding("DisplayMemberPath"));
            comboBox.SetBinding(ComboBox.SelectedValueProperty, new Binding("Value"));
            comboBox.SetBinding(ComboBox.SelectedValuePathProperty, new Binding("SelectedValuePath"));
            comboBox.DataContext = pgItem;

            return new CustomValueEditor(label, pgItem, comboBox);
        }
    }
}
