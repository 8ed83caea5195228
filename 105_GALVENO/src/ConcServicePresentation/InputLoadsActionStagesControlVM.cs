/*
 * Acts as the parent view model of the action-stages input, holding the staged section's
 * InputLoadsActionStages and seven child controls. The constructor builds all seven children from
 * the same section and view model and caches two facts about the reinforced section. The enum
 * settings pass straight through to the stages object. IsPermanent and IsPrestress test for
 * entries. TendonsInStages checks that the time axis has enough prestressing points for the
 * tendons' prestressing orders.
 */
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.ConcServicePresentation.Validation;
using CI.DataModel;
using GALVENO.Material;
using System;
using System.Linq;
using System.Windows;

namespace GALVENO.ConcServicePresentation
{
    /// <summary>
    /// Class as a view model for input load atcion stages control
    /// </summary>
    public class InputLoadsActionStagesControlVM : IPropertyDataChanged
    {
        private InputLoadsActionStages inputLoadsActionStages;
        UI.Concrete.ServicePoint.SingleCheckViewModel viewModel;
        /// <summary>
        /// Read once in the constructor and never refreshed, so these keep the values they had when
        /// the control was built.
        /// </summary>
        private bool isOriginInCenterOfGravity;
        private bool isCompositeCss;
        private InputLoadPermanentControlVM permanentLoadsVM;
        private InitialsControlVM initialLoadsVM;
        private InputLoadPrestressingUserInputControlVM prestressUserInputVM;
        private InputLoadPrestressingAfterTransferControlVM prestressAfterTransferVM;
        private InputLoadPrestressingAfterLongTermLossesControlVM prestressAfterLongTermLossesVM;
        private InputLoadPrestressingIncrementsControlVM prestressIncrementsVM;
        private InputLoadPrestressingTotalControlVM prestressTotalVM;

        /// <summary>
        /// Constructor
        /// </summary>
        public InputLoadsActionStagesControlVM(Services.Concrete.ServicePoint.ISingleCheckSection selectedSingleCheckSection, UI.Concrete.ServicePoint.SingleCheckViewModel viewModel)
        {
            // The section must be a StagedSection or this explicit cast throws
            // InvalidCastException.
            this.inputLoadsActionStages = ((StagedSection)selectedSingleCheckSection).ActionStages;
            this.isOriginInCenterOfGravity = selectedSingleCheckSection.ReinfSection.IsOriginInCenterOfGravity();
            this.isCompositeCss = selectedSingleCheckSection.ReinfSection.IsCompositeCss();
            this.viewModel = viewModel;
            // Each child gets the same section and view model; the prestress children each read
            // ActionStages from that section and notify it on edits.
            permanentLoadsVM = new InputLoadPermanentControlVM(selectedSingleCheckSection, viewModel);
            initialLoadsVM = new InitialsControlVM(selectedSingleCheckSection, viewModel);
            prestressUserInputVM = new InputLoadPrestressingUserInputControlVM(selectedSingleCheckSection, viewModel);
            prestressAfterTransferVM = new InputLoadPrestressingAfterTransferControlVM(selectedSingleCheckSection, viewModel);
            prestressAfterLongTermLossesVM = new InputLoadPrestressingAfterLongTermLossesControlVM(selectedSingleCheckSection, viewModel);
            prestressIncrementsVM = new InputLoadPrestressingIncrementsControlVM(selectedSingleCheckSection, viewModel);
            prestressTotalVM = new InputLoadPrestressingTotalControlVM(selectedSingleCheckSection, viewModel);
        }
        
        /// <summary>
        /// These three settings read and write the stages object directly; nothing is kept in this
        /// control.
        /// </summary>
        public InitialDetermination InitialDetermination
        {
            get => inputLoadsActionStages.InitialDetermination;
            set => inputLoadsActionStages.InitialDetermination = value;
        }

        public CssEffectType CssEffectType
        {
            get => inputLoadsActionStages.CssEffectType;
            set => inputLoadsActionStages.CssEffectType = value;
        }

        public PrestressInputType PrestressInputType
        {
            get => inputLoadsActionStages.PrestressInputType;
            set => inputLoadsActionStages.PrestressInputType = value;
        }

        public bool IsOriginInCenterOfGravity => isOriginInCenterOfGravity;

        public bool IsCompositeCss => isCompositeCss;

        public bool IsStandalone
        {
            get
            {
                if(viewModel != null && viewModel.Project != null && viewModel.Project.RcsModeler != null)
                    return viewModel.Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.StandAlone);
                // Without a view model, project or modeler, the control treats itself as
                // standalone.
                return true;
            }
        }

        public InputLoadPermanentControlVM PermanentLoadsVM => permanentLoadsVM;

        public InitialsControlVM InitialLoadsVM => initialLoadsVM;

        public InputLoadPrestressingUserInputControlVM PrestressUserInputVM => prestressUserInputVM;
        public InputLoadPrestressingAfterTransferControlVM PrestressAfterTransferVM => prestressAfterTransferVM;
        public InputLoadPrestressingAfterLongTermLossesControlVM PrestressAfterLongTermLossesVM => prestressAfterLongTermLossesVM;
        public InputLoadPrestressingIncrementsControlVM PrestressIncrementsVM => prestressIncrementsVM;
        public InputLoadPrestressingTotalControlVM PrestressTotalVM => prestressTotalVM;

        public bool EnableForceTable
        {
            get
            {
                // Unlike IsStandalone, this reads IsStandAloneRCS directly and needs a non-null
                // viewModel.
                return viewModel.IsStandAloneRCS;
            }
        }
        /// <summary>
        /// Method for action stages change
        /// </summary>
        public void NotifyPropertyChanged(string property)
        {
            // The property argument is ignored; the stages object always receives null.
            inputLoadsActionStages.NotifyPropertyChanged(null);
        }
        /// <summary>
        /// Check if permanent load exist
        /// </summary>
        internal bool IsPermanent()
        {
            return inputLoadsActionStages.PermanentLoad .Count>0;
        }

        /// <summary>
        /// Check if prestress loads exist
        /// </summary>
        internal bool IsPrestress()
        {
            return inputLoadsActionStages.TendonStress.Count > 0;
        }

        internal bool TendonsInStages()
        {
            // Without a view model or selected section there is nothing to check, and the method
            // returns true.
            if(viewModel!=null && viewModel.SelectedSingleCheckSection !=null)
            {
                var calcSetup = viewModel?.Project?.ConcreteSetup;
                var realReinfSection = viewModel.SelectedSingleCheckSection.GetRealReinfSection(calcSetup);
                // A missing real section is treated like a section without tendons.
                if (realReinfSection == null || !realReinfSection.ExistTendon())
                    return true;
                var member = viewModel.SelectedSingleCheckSection.CheckMember.GetAttribute<Services.MemberData.Concrete.IConcreteMemberData>();

                if (realReinfSection!=null && member != null)
                {
                    var timeAxis = member.GetTimeAxis(viewModel.SelectedSingleCheckSection.DesignMemberTimeAxisIndex);
                    if(timeAxis != null)
                    {
                        // Counts the time-axis points flagged Prestressing and compares them with
                        // the highest PrestressingOrder across all tendon bars; e.g. 2
                        // prestressing times and a highest order of 3 return false, while 3 or
                        // more times return true.
                        var timesWithPrestressing = timeAxis.Times.Count(c => c.Prestressing);
                        // Every bar in the tendon layers must be an ITendonBar, or Cast throws;
                        // Max throws InvalidOperationException when the layers hold no bars at
                        // all.
                        var maxTendonOrder = realReinfSection.TendonLayers.SelectMany(c => c.Bars.Cast<Services.Concrete.ReinforcedSection.ITendonBar>().Select(d => d.PrestressingOrder)).Max();
                        if (timesWithPrestressing < maxTendonOrder)
                            return false;
                    }
                   
                }                 
            }
            // Missing member data or a missing time axis also ends here, so only a confirmed
            // shortfall returns false.
            return true;
        }
    }
}
