/*
 * Code-behind for the NewConItemWizardV user control. Its constructor only loads the XAML-defined
 * content through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace ConModeler.PlugIn.NewConItemWizard
{
    /// <summary>
    /// Interaction logic for NewConItemWizardV.xaml
    /// </summary>
    public partial class NewConItemWizardV : UserControl
    {
        public NewConItemWizardV()
        {
            InitializeComponent();
        }
    }
}
