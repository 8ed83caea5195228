/*
 * Ribbon group built wholly from its markup; the code only runs InitializeComponent to create its
 * elements.
 */
using System.Windows.Controls;
using Fluent;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.CrossSection
{
    /// <summary>
    /// Interaction logic for RibbonGroupUserReinfTemplate.xaml
    /// </summary>
    public partial class RibbonGroupUserReinfTemplate : RibbonGroupBox
    {
        public RibbonGroupUserReinfTemplate()
        {
            InitializeComponent();
        }
    }
}
