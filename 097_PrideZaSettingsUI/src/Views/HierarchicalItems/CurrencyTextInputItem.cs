namespace PrideZa.SettingsUI.Views.HierarchicalItems
{
    /// <summary>
    /// Text input of the currency symbol the costs are shown in.
    /// </summary>
    public class CurrencyTextInputItem : TextInputItem
    {
    }
}
