/*
 * Ribbon group whose content comes entirely from its markup; the constructor only calls
 * InitializeComponent.
 */
using System.Windows.Controls;
using Fluent;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.CrossSection
{
    /// <summary>
    /// Interaction logic for RibbonGroupTendonDimLines.xaml
    /// </summary>
    public partial class RibbonGroupTendonDimLines : RibbonGroupBox
    {
        public RibbonGroupTendonDimLines()
        {
            InitializeComponent();
        }

    }
}
