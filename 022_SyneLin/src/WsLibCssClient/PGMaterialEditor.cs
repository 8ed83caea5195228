namespace SyneLin.WsLibCssClient
{
    using System;
    using SyneLin.Controls.PropertyGrid;

    /// <summary>
    /// Property-grid editor of a material row: the library row's editor (<see cref="PGComboCssEditor"/>)
    /// with an Add button beside the list (and an Edit button when asked for). A button hands its name
    /// ("Add", "Edit") to the row's click action, which opens the material dialog.
    /// </summary>
    public class PGMaterialEditor : PGComboCssEditor
    {
        public PGMaterialEditor(PropertyGridLabel label, IPropertyGridItem property, bool editButton, Action<string> onClick)
            : base(label, property, editButton ? ButtonFlag.All : ButtonFlag.New, onClick)
        {
        }
    }
}
