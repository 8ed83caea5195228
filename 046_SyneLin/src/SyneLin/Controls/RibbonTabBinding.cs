namespace SyneLin.Controls
{
    using Telerik.Windows.Controls;

    /// <summary>
    /// Ribbon tab of a module's ribbon bar.
    /// </summary>
    public class RibbonTabBinding : RadRibbonTab
    {
    }
}
