/*
 * Ribbon tab for shear results whose UpdateVisibility shows or hides its ribbon groups based on
 * the current project and selected section, then lets the view model refresh the ribbon and
 * buttons. It checks the project code, the member type from the check member's concrete member
 * data, and the shape of the cross-section.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.StructModel.Structure;
using GALVENO.Concrete.SingleCheckProject;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    /// <summary>
    /// Interaction logic for CheckShear.xaml
    /// </summary>
    public partial class CheckShear : Fluent.RibbonTabItem, IUpdateVisibility
    {
        public CheckShear()
        {
            InitializeComponent();
        }

        #region IUpdateVisibility Members

        public void UpdateVisibility()
        {
            SingleCheckViewModel vm = this.DataContext as SingleCheckViewModel;

            // The shear code-settings group is hidden only for the GFRP code and shown for every
            // other code.
            this.RibbonGroupCodeSettingsShear.Visibility = vm.Project.ProjectData.Code != 
                CountryCode.GFRP ? Visibility.Visible : Visibility.Collapsed;

            bool isApplyStirrups = vm.SelectedSingleCheckSection.ReinfSection != null
                    && !(vm.SelectedSingleCheckSection.ReinfSection is IReinforcedSection2D)
                    && vm.SelectedSingleCheckSection.ReinfSection.ShearReinf.Stirrups.Count > 0;

            // Designer do not support visibility of stirups in 
            isApplyStirrups = false;

            // Only the stirrup layer can be switched here, and longitudinal, tendon and duct
            // layers stay hidden; with the flag forced to false above, all four are false.
            this.RibbonGroupModelLabel.SetResultStateVisibility(false, isApplyStirrups, false, false);

            IConcreteMemberData memberData = vm.SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>();
            // Slab check angles are offered only when the member's concrete member data reports
            // MemberType.Slab.
            this.RibbonGroupSlabCheckAngles.Visibility = memberData.MemberType == MemberType.Slab ? 
                Visibility.Visible : Visibility.Collapsed;

            // The shear resistance region group is shown only for a cross-section with exactly one
            // component whose geometry is a T shape or a Rectangle2D. No reinforcement, no
            // cross-section, 2D reinforcement or two components all keep it hidden.
            bool visibleShearResistanceRegion = false;
            if (vm.SelectedCheckSection.ReinfSection != null)
            {
                if (!(vm.SelectedSingleCheckSection.ReinfSection is IReinforcedSection2D) &&
                (vm.SelectedCheckSection.ReinfSection.CrossSection != null) &&
                (vm.SelectedCheckSection.ReinfSection.CrossSection.Components.Items.Count == 1))
                {
                    var component = vm.SelectedCheckSection.ReinfSection.CrossSection.Components.Items.FirstOrDefault();
                    if (component != null)
                    {
                        visibleShearResistanceRegion = component.Geometry is CI.Geometry2D.ShapeT ||
                                                       component.Geometry is CI.Geometry2D.Rectangle2D;
                    }
                }
            }
            this.RibbonGroupShearResistanceRegion.Visibility = visibleShearResistanceRegion ? Visibility.Visible : Visibility.Collapsed;
            // Runs after every group visibility in this tab has been set.
            vm.UpdateRibbonAndButtons();
        }

        #endregion
    }
}
