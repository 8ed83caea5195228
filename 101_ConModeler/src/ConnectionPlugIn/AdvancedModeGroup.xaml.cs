/*
 * Code-behind for a Telerik ribbon group whose constructor only loads its XAML-defined content
 * through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Interakční logika pro AdvancedModeGroup.xaml
    /// </summary>
    public partial class AdvancedModeGroup : RadRibbonGroup
    {
        public AdvancedModeGroup()
        {
            InitializeComponent();
        }
    }
}
