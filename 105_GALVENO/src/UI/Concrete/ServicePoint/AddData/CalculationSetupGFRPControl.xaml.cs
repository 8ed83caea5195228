/*
 * Code-behind for the GFRP calculation setup panel. Whenever the data context or the container
 * storage changes, it looks up the GFRP project data, the check member whose GFRP calculation
 * setup matches the view model, and that member's first section; when all three are found it shows
 * the MN-kappa controls of the nested 1D setup control. Check and uncheck events are forwarded as
 * property-change notifications on the member's calculation setup. The enableEvents flag blocks
 * these notifications until the control has loaded and while Select All or Clear All sets the
 * boxes, which end with at most one "All" notification.
 */
using CI.DataModel;
using CI.DataModel.Services;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.StructBasic;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.MemberData.Concrete.SIA;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using CI.Math;
using GALVENO.UI.Common.Controls.IdeaGrid;
using GALVENO.Services.Concrete.GFRP;
using GALVENO.Services.MemberData.Concrete.GFRP;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
    /// <summary>
    /// Interaction logic for CalculationSetupGFRPControl.xaml
    /// </summary>
    public partial class CalculationSetupGFRPControl : ObjectPresentationControl
    {
        /// <summary>
        /// Gates InvokeEvent: false from construction until Loaded, and false while the bulk Select
        /// All and Clear All handlers set the checkboxes.
        /// </summary>
        private bool enableEvents;

        public CalculationSetupGFRPControl()
        {
            // Starts false so check events raised while the XAML initializes the checkboxes do not
            // notify the model.
            enableEvents = false;
            InitializeComponent();
            this.DataContextChanged += OnDataContextChanged;
        }

        protected override void OnContainerStorageChange()
        {
            UpdateControls();
        }

        /// <summary>
        /// Change dataContext of user control
        /// </summary>
        /// <param name="sender">object that raised the event</param>
        /// <param name="e">event data</param>
        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            CalculationSetupGFRPControl calculationSetupGFRPControl = sender as CalculationSetupGFRPControl;

            // Only a real change of the data context triggers a refresh.
            if (e.NewValue != e.OldValue)
            {
                calculationSetupGFRPControl.UpdateControls();
            }
        }

        private void UpdateControls()
        {
            // Both the container storage and the data context are needed, so the refresh runs from
            // either change and does nothing until both are set.
            if (ContainerStorage == null || DataContext == null)
            {
                return;
            }

            CI.DataModel.IContainer<IProjectDataConcrete> PRDContainer = ContainerStorage.GetContainer<IProjectDataConcrete>();
            // Only project data that implements the GFRP interface is used, and the first such
            // entry wins; without it nothing is shown.
            IProjectDataConcreteGFRP PRD = PRDContainer?.FirstOrDefault(c => c is IProjectDataConcreteGFRP) as IProjectDataConcreteGFRP;
            if (PRD == null)
            {
                return;
            }

            // loading CalculationSetup specific for member
            CI.DataModel.IContainer<ICheckMember> membersContainer = ContainerStorage.GetContainer<ICheckMember>();
            if (membersContainer != null)
            {
                // Finds the member by matching its GFRP member data's calculation setup against
                // the setup held by the current view model.
                ICheckMember memberData = membersContainer.Where(
                    m => m.GetAttribute<IConcreteMemberData>() is IConcreteMemberDataGFRP &&
                    (m.GetAttribute<IConcreteMemberData>() as IConcreteMemberDataGFRP).CalculationSetup.
                        Equals((DataContext as CalculationSetupDataVM).MemberDataCalculationSetupVM)).FirstOrDefault();

                // Get section on the member
                if (memberData != null)
                {
                    IEnumerable<ISingleCheckSection> rcSections = ContainerStorage.GetContainer<ISingleCheckSection>().GetElements().Values.
                        Where(rs => rs.CheckMember.Equals(memberData));

                    if (rcSections != null)
                    {
                        // Only the first section of the member is used; if there is none, the null
                        // section makes VisibilityAccSetting return without changes.
                        ISingleCheckSection rs = rcSections.FirstOrDefault();
                        IConcreteMemberDataGFRP cmd = memberData.GetAttribute<IConcreteMemberData>() as IConcreteMemberDataGFRP;
                        VisibilityAccSetting(PRD, cmd, rs);
                    }
                }
            }
        }

        /// <summary>
        /// Invoke event
        /// </summary>
        /// <param name="sender">object that raised the event</param>
        /// <param name="e">event data</param>
        private void UserControl_Checked(object sender, RoutedEventArgs e)
        {
            InvokeEvent(sender, string.Empty);
        }

        /// <summary>
        /// Invoke event
        /// </summary>
        /// <param name="sender">object that raised the event</param>
        /// <param name="e">event data</param>
        private void UserControl_Unchecked(object sender, RoutedEventArgs e)
        {
            InvokeEvent(sender, string.Empty);
        }

        private void InvokeEvent(object sender, string name)
        {
            // Notifies only when events are enabled and the data context is a
            // CalculationSetupDataVM; an empty name marks every property as possibly changed.
            if (sender is CalculationSetupGFRPControl
           && enableEvents == true
           && (sender as CalculationSetupGFRPControl).DataContext != null
           && (sender as CalculationSetupGFRPControl).DataContext is CalculationSetupDataVM)
            {
                ((sender as CalculationSetupGFRPControl).DataContext as CalculationSetupDataVM).MemberDataCalculationSetupVM.NotifyPropertyChanged(name);
            }
        }

        private void Clear_All_Click(object sender, RoutedEventArgs e)
        {
            bool enableEvent = false;
            // Suppresses per-checkbox notifications while the three boxes are unchecked one after
            // another.
            enableEvents = false;

            UpdateCheckBox(calculationSetup1DControl.CheckBoxULSdiagram, false, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxULSresponse, false, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxMNKappaDiagram, false, ref enableEvent);

            // One "All" notification follows only if at least one box changed state; enableEvents
            // is then turned back on in every case.
            enableEvents = enableEvent;
            InvokeEvent(this, "All");
            enableEvents = true;
        }

        private void Select_All_Click(object sender, RoutedEventArgs e)
        {
            bool enableEvent = false;
            enableEvents = false;

            // Each box is checked only if it is visible, so hidden boxes such as the MN-kappa one
            // stay as they are.
            UpdateCheckBox(calculationSetup1DControl.CheckBoxULSdiagram, true, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxULSresponse, true, ref enableEvent);
            UpdateCheckBox(calculationSetup1DControl.CheckBoxMNKappaDiagram, true, ref enableEvent);

            enableEvents = enableEvent;
            InvokeEvent(this, "All");
            enableEvents = true;
        }

        private void UpdateCheckBox(CheckBox checkBox, bool enable, ref bool enableEvent)
        {
            // The flag becomes true once any box's state differs from the target and stays true.
            // For example, if ULSdiagram is already checked and ULSresponse is not, Select All
            // leaves it false after the first box and makes it true at the second. A null
            // IsChecked also counts as a difference. The flag is raised even for a hidden box that
            // is then left unchanged.
            enableEvent = checkBox.IsChecked != enable || enableEvent;
            // Unchecking is applied to every box, but checking is applied only to visible ones.
            if (checkBox.IsVisible || enable == false)
            {
                checkBox.IsChecked = enable;
            }
        }

        private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
        {
            // From here on, user check and uncheck events reach the model.
            enableEvents = true;
        }

        private void VisibilityAccSetting(IProjectDataConcreteGFRP projectData, IConcreteMemberDataGFRP memberData, ISingleCheckSection section)
        {
            if (projectData == null || memberData == null || section == null)
            {
                return;
            }
        
            // Any non-null GFRP project data, member data and section lead to the MN-kappa
            // controls being shown; nothing here hides them again.
            calculationSetup1DControl.MNKappaDiagramVisibility(true);
        }

    }
}
