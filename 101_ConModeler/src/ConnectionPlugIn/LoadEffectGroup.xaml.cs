/*
 * Ribbon group whose only code loads its XAML-defined content through InitializeComponent.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;
namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Interaction logic for LoadOperationGroup.xaml
    /// </summary>
    public partial class LoadOperationGroup : RadRibbonGroup
    {
        public LoadOperationGroup()
        {
            InitializeComponent();
        }
    }
}
