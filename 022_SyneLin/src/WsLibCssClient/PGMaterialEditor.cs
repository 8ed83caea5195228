namespace SyneLin.WsLibCssClient
{
    using System;
    using System.Windows.Controls;
    using System.Windows.Data;
    using SyneLin.Controls.PropertyGrid;

    /// <summary>
    /// Property-grid editor of a material row: the list of the row's materials with an Add button
    /// beside it (and an Edit button when asked for). A button hands its name ("Add", "Edit") to the
    /// row's click action, which opens the material dialog.
    /// </summary>
    public class PGMaterialEditor : ValueEditorBase
    {
        public PGMaterialEditor(PropertyGridLabel label, IPropertyGridItem property, bool editButton, Action<string> onClick)
            : base(label, property)
        {
            var combo = new ComboBox { IsEnabled = property.CanWrite, ItemsSource = (property as IUserDefinedCombo)?.ArrayItems };
            combo.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, new Binding(nameof(property.Value)) { Source = property, Mode = BindingMode.TwoWay });

            var buttons = new StackPanel { Orientation = Orientation.Horizontal };
            foreach (var name in editButton ? new[] { "Edit", "Add" } : new[] { "Add" })
            {
                var button = new Button { Content = name, IsEnabled = property.CanWrite };
                button.Click += (s, e) => onClick?.Invoke(name);
                buttons.Children.Add(button);
            }

            var panel = new DockPanel { LastChildFill = true };
            DockPanel.SetDock(buttons, Dock.Right);
            panel.Children.Add(buttons);
            panel.Children.Add(combo);
            this.Content = panel;
        }
    }
}
