namespace PrideZa.SettingsUI.Views.HierarchicalItems
{
    /// <summary>
    /// Tree item whose content is edited as text.
    /// </summary>
    public class TextInputItem : HierarchicalItem
    {
    }
}
