namespace SyneLin.Controls.PropertyGrid
{
    using System.Windows;

    /// <summary>
    /// Editor that shows a control the item built itself.
    /// </summary>
    public class CustomValueEditor : ValueEditorBase
    {
        public CustomValueEditor(PropertyGridLabel label, IPropertyGridItem property, UIElement editor, double height = 22, double maxHeight = 22)
            : base(label, property)
        {
            this.Content = editor;
            this.Height = height;
            this.MaxHeight = maxHeight;
        }
    }
}
