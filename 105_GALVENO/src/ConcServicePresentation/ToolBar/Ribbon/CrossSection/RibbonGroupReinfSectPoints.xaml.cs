/*
 * Ribbon group whose combo box forwards its selected index to the ChangeLableFibres command.
 */
using System.Windows.Controls;
using Fluent;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.CrossSection
{
    /// <summary>
    /// Interaction logic for RibbonGroupReinfSectPoints.xaml
    /// </summary>
    public partial class RibbonGroupReinfSectPoints : RibbonGroupBox
    {
        public RibbonGroupReinfSectPoints()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sends the zero-based index of the chosen entry, not the item, to the command; nothing
        /// runs when the selection is cleared or no command is bound.
        /// </summary>
        private void TypeDepictConcreteFibre_SelectionChanged(
            object sender, SelectionChangedEventArgs e)
        {
            var cboEasyTypeDepictConcreteFibre = sender as ComboBox;
            if (cboEasyTypeDepictConcreteFibre != null && cboEasyTypeDepictConcreteFibre.SelectedItem != null)
            {
                if (ChangeLableFibres.Command != null)
                    ChangeLableFibres.Command.Execute(cboEasyTypeDepictConcreteFibre.SelectedIndex);
            }
            e.Handled = true;
        }
    }
}
