namespace SyneLin.Controls.PropertyGrid
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;

    /// <summary>
    /// Editor of one property grid row: its content edits the item's value, beside the row's label.
    /// </summary>
    public class ValueEditorBase : ContentControl
    {
        public ValueEditorBase(PropertyGridLabel label, IPropertyGridItem property)
        {
            this.Label = label;
            this.Property = property;
            this.IsTabStop = false;
        }

        /// <summary>
        /// An editor of its own content, as tall as the row asks.
        /// </summary>
        public ValueEditorBase(PropertyGridLabel label, IPropertyGridItem property, UIElement editor, double height, double maxHeight)
            : this(label, property)
        {
            this.Content = editor;
            this.Height = height;
            this.MaxHeight = maxHeight;
        }

        /// <summary>
        /// Gets the label of the row.
        /// </summary>
        public PropertyGridLabel Label { get; }

        /// <summary>
        /// Gets the item the editor edits.
        /// </summary>
        public IPropertyGridItem Property { get; }

        /// <summary>
        /// Writes the value being edited to the item at once.
        /// </summary>
        public virtual void DirectSetValue()
        {
            if (this.Content is DependencyObject editor)
            {
                foreach (var property in new[] { TextBox.TextProperty, System.Windows.Controls.Primitives.Selector.SelectedValueProperty, System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty })
                {
                    BindingOperations.GetBindingExpression(editor, property)?.UpdateSource();
                }
            }
        }

        /// <summary>
        /// Moves the keyboard focus into the editor.
        /// </summary>
        public virtual void SetFocus()
        {
            if (this.Content is Editors.ICustomPGEditorControl custom)
            {
                custom.SetFocus();
            }
            else if (this.Content is UIElement editor)
            {
                editor.Focus();
                Keyboard.Focus(editor);
            }
        }
    }
}
