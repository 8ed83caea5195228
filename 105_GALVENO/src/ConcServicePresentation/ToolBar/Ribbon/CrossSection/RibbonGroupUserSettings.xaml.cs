/*
 * Ribbon group whose elements are all declared in markup; construction consists only of
 * InitializeComponent.
 */
using System.Windows.Controls;
using Fluent;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.CrossSection
{
    /// <summary>
    /// Interaction logic for RibbonGroupUserSettings.xaml
    /// </summary>
    public partial class RibbonGroupUserSettings : RibbonGroupBox
    {
        public RibbonGroupUserSettings()
        {
            InitializeComponent();
        }
    }
}
