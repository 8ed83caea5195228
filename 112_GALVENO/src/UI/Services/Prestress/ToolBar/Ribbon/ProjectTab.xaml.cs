/*
 * A Fluent ribbon tab with no code-behind logic; its constructor only loads the groups and
 * controls from its XAML.
 */
using System.Windows.Controls;
using GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
    /// <summary>
    /// Interaction logic for ProjectTab.xaml
    /// </summary>
    public partial class ProjectTab : Fluent.RibbonTabItem
    {
        public ProjectTab()
        {
            InitializeComponent();
        }
    }
}
