/*
 * Switches between a slab data panel and a wall data panel when a member's type changes, according
 * to the project's fire resistance setting. MemberTypeChanged reads the first project data from
 * ContainerStorage. If the fire resistance check is off, it hides both panels. Otherwise, when the
 * member is a two-way slab and DataContext is a SingleCheckViewModel, it shows one panel and fills
 * it with a control obtained from the view model's operations.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using GALVENO.UI.Common;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
    /// <summary>
    /// Interaction logic for CheckMemberInSectionControl.xaml.
    /// </summary>
    public partial class CheckMemberInSectionControl : ObjectViewModelControlBase
    {
        /// <summary>
        /// CTor.
        /// </summary>
        public CheckMemberInSectionControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// MemberTypeChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="newType"></param>
        /// <param name="newTwoWayType"></param>
        public void MemberTypeChanged(Object sender, StructModel.Structure.MemberType newType, StructModel.Structure.TwoWaySlabType newTwoWayType)
        {
            // The null-conditional chain yields null when ContainerStorage is null, so the method
            // then returns without touching either panel.
            var projectData = this.ContainerStorage?.GetContainer<CI.ProjectData.IProjectData>().FirstOrDefault();
            if (projectData == null)
                return;

            if (!projectData.FireResistanceCheck)
            {
                wallData.Visibility = Visibility.Collapsed;
                slabData.Visibility = Visibility.Collapsed;
                return;
            }

            // For member types other than TwoWaySlab, or another DataContext, the panels keep
            // whatever visibility they had before.
            if (this.DataContext != null && newType == StructModel.Structure.MemberType.TwoWaySlab && this.DataContext is SingleCheckViewModel)
            {
                var slVM = this.DataContext as SingleCheckViewModel;

                switch (newTwoWayType)
                {
                    case StructModel.Structure.TwoWaySlabType.TwoWaySlab:
                        slabData.Visibility = Visibility.Visible;
                        wallData.Visibility = Visibility.Collapsed;
                        this.slabData.Content = slVM.viewModelOperations.GetSlabDataControl();
                        break;
                    // Wall, IndependentSupportedSlab and None all use the wall panel; only
                    // TwoWaySlab uses the slab panel.
                    case StructModel.Structure.TwoWaySlabType.Wall:
                    case StructModel.Structure.TwoWaySlabType.IndependentSupportedSlab:
                    case StructModel.Structure.TwoWaySlabType.None:
                        this.wallData.Visibility = Visibility.Visible;
                        this.slabData.Visibility = Visibility.Collapsed;
                        this.wallData.Content = slVM.viewModelOperations.GetWallDataControl();
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
