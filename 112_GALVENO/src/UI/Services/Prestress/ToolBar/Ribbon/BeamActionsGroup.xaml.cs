/*
 * A Fluent ribbon group box with no logic of its own; its controls come from its XAML markup.
 */
using System.Windows.Controls;
using Fluent;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon
{
    /// <summary>
    /// Interaction logic for BeamActionsGroup.xaml
    /// </summary>
    public partial class BeamActionsGroup : Fluent.RibbonGroupBox
    {
        public BeamActionsGroup()
        {
            InitializeComponent();
        }
    }
}
