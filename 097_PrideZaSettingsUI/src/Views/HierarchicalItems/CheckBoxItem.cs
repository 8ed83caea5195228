namespace PrideZa.SettingsUI.Views.HierarchicalItems
{
    /// <summary>
    /// Tree item whose content is a yes/no value, shown as a check box.
    /// </summary>
    public class CheckBoxItem : HierarchicalItem
    {
    }
}
