/*
 * Ribbon group for stirrups whose controls and bindings live in its markup; the constructor only
 * builds them through InitializeComponent.
 */
using Fluent;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Concrete.ServicePoint.Commands;
using GALVENO.CommonUI.Settings.Data.ButtonSetting;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.CrossSection
{
    /// <summary>
    /// Interaction logic for RibbonGroupStirrups.xaml
    /// </summary>
    public partial class RibbonGroupStirrups : RibbonGroupBox
    {
        public RibbonGroupStirrups()
        {
            InitializeComponent();
        }
    }
}
