namespace SyneLin.WsLibCssClient
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using System.Windows.Data;
    using SyneLin.Controls.PropertyGrid;

    /// <summary>
    /// Property-grid editor of a cross-section (or other library item) row: the list of the row's
    /// items with Edit and Add buttons beside it, and the Favorite and Select buttons when asked for.
    /// A button hands its name ("Edit", "Add", "Favorite", "Select") to the row's click action.
    /// </summary>
    public class PGComboCssEditor : ValueEditorBase
    {
        /// <summary>
        /// The buttons beside the list. Without Edit or New both Edit and Add are shown; Left puts
        /// the buttons before the list.
        /// </summary>
        [Flags]
        public enum ButtonFlag
        {
            Edit = 1,
            New = 2,
            All = Edit | New,
            Left = 4,
            FavoriteButton = 8,
            SelectButton = 16,
        }

        public PGComboCssEditor(PropertyGridLabel label, IPropertyGridItem property, ButtonFlag flags, Action<string> onClick)
            : base(label, property)
        {
            var combo = new ComboBox { IsEnabled = property.CanWrite };
            if (property is PGCombo pgCombo)
            {
                combo.ItemsSource = pgCombo.Items;
                combo.DisplayMemberPath = pgCombo.DisplayMemberPath;
                combo.SelectedValuePath = pgCombo.SelectedValuePath;
            }
            else
            {
                combo.ItemsSource = (property as IUserDefinedCombo)?.ArrayItems;
            }

            var bound = combo.SelectedValuePath == null ? System.Windows.Controls.Primitives.Selector.SelectedItemProperty : System.Windows.Controls.Primitives.Selector.SelectedValueProperty;
            combo.SetBinding(bound, new Binding(nameof(property.Value)) { Source = property, Mode = BindingMode.TwoWay });

            var names = new List<string>();
            bool both = (flags & ButtonFlag.All) == 0;
            if (both || (flags & ButtonFlag.Edit) != 0) names.Add("Edit");
            if (both || (flags & ButtonFlag.New) != 0) names.Add("Add");
            if ((flags & ButtonFlag.FavoriteButton) != 0) names.Add("Favorite");
            if ((flags & ButtonFlag.SelectButton) != 0) names.Add("Select");

            var panel = new DockPanel { LastChildFill = true };
            var buttons = new StackPanel { Orientation = Orientation.Horizontal };
            foreach (var name in names)
            {
                var button = new Button { Content = name, IsEnabled = property.CanWrite };
                button.Click += (s, e) => onClick?.Invoke(name);
                buttons.Children.Add(button);
            }

            DockPanel.SetDock(buttons, (flags & ButtonFlag.Left) != 0 ? Dock.Left : Dock.Right);
            panel.Children.Add(buttons);
            panel.Children.Add(combo);
            this.Content = panel;
        }
    }
}
