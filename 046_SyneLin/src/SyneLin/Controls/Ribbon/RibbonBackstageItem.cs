namespace SyneLin.Controls.Ribbon
{
    using Telerik.Windows.Controls;

    /// <summary>
    /// Backstage item of the suite's ribbons.
    /// </summary>
    public class RibbonBackstageItem : RadRibbonBackstageItem
    {
    }
}
