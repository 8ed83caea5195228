/*
 * Ribbon group whose XAML bindings read from the toolbar controller handed in by its creator.
 */
using Telerik.Windows.Controls;
using FrameModeler.Controllers;

namespace FrameModeler.Toolbar
{
    /// <summary>
    /// Interaction logic for ReactionsGroupe.xaml
    /// </summary>
    public partial class ReactionsGroupe : RadRibbonGroup
    {
        public ReactionsGroupe(ToolBarController controller)
        {
            InitializeComponent();
            // Elements in the group without their own data context inherit this controller as
            // their binding source.
            DataContext = controller;
        }
    }
}
