/*
 * A Fluent ribbon group box with no code-behind logic; the constructor only loads the controls
 * from its XAML.
 */
using System.Windows.Controls;
using Fluent;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
    /// <summary>
    /// Interaction logic for ConstrStagesActionGroup.xaml
    /// </summary>
    public partial class ConstrStagesActionGroup : Fluent.RibbonGroupBox
    {
        public ConstrStagesActionGroup()
        {
            InitializeComponent();
        }
    }
}
