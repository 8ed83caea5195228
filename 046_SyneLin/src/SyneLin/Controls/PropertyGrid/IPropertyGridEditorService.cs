namespace SyneLin.Controls.PropertyGrid
{
    /// <summary>
    /// Implemented by an item that builds its own editor; the grid uses it instead of its default editor.
    /// </summary>
    public interface IPropertyGridEditorService
    {
        ValueEditorBase CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label);
    }
}
