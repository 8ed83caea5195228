/*
 * Ribbon group defined in its markup; this code only runs InitializeComponent to build the
 * elements.
 */
using System.Windows.Controls;
using Fluent;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.CrossSection
{
    /// <summary>
    /// Interaction logic for RibbonGroupReinfTemplate.xaml
    /// </summary>
    public partial class RibbonGroupReinfTemplate : RibbonGroupBox
    {
        public RibbonGroupReinfTemplate()
        {
            InitializeComponent();
        }
    }
}
