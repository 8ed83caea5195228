/*
 * A Fluent ribbon tab with no code-behind logic; its constructor only loads the groups and
 * controls from its XAML.
 */
using GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
    /// <summary>
    /// Interaction logic for ConstrStagesTab.xaml
    /// </summary>
    public partial class ConstrStagesTab : Fluent.RibbonTabItem
    {
        public ConstrStagesTab()
        {
            InitializeComponent();
        }
    }
}
