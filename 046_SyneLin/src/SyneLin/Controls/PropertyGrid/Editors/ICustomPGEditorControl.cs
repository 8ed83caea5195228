namespace SyneLin.Controls.PropertyGrid.Editors
{
    /// <summary>
    /// A control that an item gives as its editor and that puts the focus where editing starts.
    /// </summary>
    public interface ICustomPGEditorControl
    {
        void SetFocus();
    }
}
