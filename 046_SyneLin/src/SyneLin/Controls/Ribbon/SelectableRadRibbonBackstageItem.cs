namespace SyneLin.Controls.Ribbon
{
    using Telerik.Windows.Controls;

    /// <summary>
    /// Backstage item that is selected when clicked and keeps the backstage open to show its page.
    /// </summary>
    public class SelectableRadRibbonBackstageItem : RadRibbonBackstageItem
    {
        public SelectableRadRibbonBackstageItem()
        {
            this.IsSelectable = true;
            this.CloseOnClick = false;
        }
    }
}
