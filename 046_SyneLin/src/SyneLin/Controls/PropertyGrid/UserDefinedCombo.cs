namespace SyneLin.Controls.PropertyGrid
{
    using System.Windows.Controls;
    using System.Windows.Data;

    /// <summary>
    /// Editor that picks the item's value from the item's own list (IUserDefinedCombo.ArrayItems).
    /// An item whose PropertyType is this type gets this editor in the grid.
    /// </summary>
    public class UserDefinedCombo : ValueEditorBase
    {
        public UserDefinedCombo(PropertyGridLabel label, IPropertyGridItem property)
            : base(label, property)
        {
            var combo = new ComboBox { ItemsSource = (property as IUserDefinedCombo)?.ArrayItems, IsEnabled = property.CanWrite };
            combo.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, new Binding(nameof(property.Value)) { Source = property, Mode = BindingMode.TwoWay });
            this.Content = combo;
        }
    }
}
