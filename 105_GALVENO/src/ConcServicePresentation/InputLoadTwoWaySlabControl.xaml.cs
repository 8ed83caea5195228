/*
 * Hosts the slab load grid, the direction grid and two pictures for one slab section, all driven
 * by an InputLoadTwoWaySlabControlVM. After any grid value change, GridEdit rebuilds the locked
 * cells of both grids from each row's Use and then calls Edit, which notifies the InputLoadsSlab
 * unless a multi-edit is open. MultiEditing and MultiEdited bracket group edits: BeginMultiEdit
 * holds notifications back and EndMultiEdit sends one. The view model builds eight row view models
 * over one InputLoadsSlab, and Loads picks which to show from the project's code and settings.
 */
using GALVENO.Analysis;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.RC;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation
{
    public partial class InputLoadTwoWaySlabControl : ObjectPresentationControl
    {
        private InputLoadTwoWaySlabControlVM viewModel;

        /// <summary>
        /// Passes the slab type to the base-load child and starts both pictures with the same
        /// section, presentation setup and slab type.
        /// </summary>
        public InputLoadTwoWaySlabControl(InputLoadTwoWaySlabControlVM viewModel)
        {
            InitializeComponent();
            this.viewModel = viewModel;

            this.InputLoadTwoWaySlabBaseLoad.TwoWaySlabType = viewModel.TwoWaySlabType;

            this.InputLoadTwoWaySlabPicture.InitScene(viewModel.ReinfSection, viewModel.SetupPresenter, viewModel.TwoWaySlabType);
            this.DirectionTwoWaySlabPicture.InitScene(viewModel.ReinfSection, viewModel.SetupPresenter, viewModel.TwoWaySlabType);
        }

        /// <summary>
        /// Handlers are detached and added again on every Loaded event, so a control loaded again
        /// runs GridEdit once per edit.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.InputLoadTwoWaySlabBaseLoad.loadGrid.ValueChanged -= GridEdit;
            this.InputLoadTwoWaySlabBaseLoad.loadGrid.MultiEditing -= GridBeginMultiEdit;
            this.InputLoadTwoWaySlabBaseLoad.loadGrid.MultiEdited -= GridEndMultiEdit;
            this.InputLoadTwoWaySlabDirections.directionGrid.ValueChanged -= GridEdit;
            this.InputLoadTwoWaySlabDirections.directionGrid.MultiEditing -= GridBeginMultiEdit;
            this.InputLoadTwoWaySlabDirections.directionGrid.MultiEdited -= GridEndMultiEdit;
            // The direction control's own ValueChanged is hooked as well as its grid's, so changes
            // from either source rebuild the locks.
            this.InputLoadTwoWaySlabDirections.ValueChanged -= GridEdit;
            this.InputLoadTwoWaySlabBaseLoad.loadGrid.ValueChanged += GridEdit;
            this.InputLoadTwoWaySlabBaseLoad.loadGrid.MultiEditing += GridBeginMultiEdit;
            this.InputLoadTwoWaySlabBaseLoad.loadGrid.MultiEdited += GridEndMultiEdit;
            this.InputLoadTwoWaySlabDirections.directionGrid.ValueChanged += GridEdit;
            this.InputLoadTwoWaySlabDirections.directionGrid.MultiEditing += GridBeginMultiEdit;
            this.InputLoadTwoWaySlabDirections.directionGrid.MultiEdited += GridEndMultiEdit;
            this.InputLoadTwoWaySlabDirections.ValueChanged += GridEdit;
        }

        /// <summary>
        /// Rebuilds the locks from scratch, since an edit of Use can switch a row between locked
        /// and editable. Both lists are reset to null between grids so the direction grid does not
        /// inherit base-grid entries. Index i is the row index, matching the order used when the
        /// grid was filled; each viewModel.Loads access builds a new array, which for unchanged
        /// project settings holds the same rows in the same order.
        /// </summary>
        private void GridEdit(object sender, EventArgs e)
        {
            if (viewModel != null)
            {
                List<CellRef> readOnlyCells = null;
                List<int> readOnlyRows = null;
                for (int i = 0; i < viewModel.Loads.Length; i++)
                {
                    InputLoadSlabVM load = viewModel.Loads[i] as InputLoadSlabVM;
                    this.InputLoadTwoWaySlabBaseLoad.SetReadOnlyCells(viewModel, load.CombiType, i, load.Use, ref readOnlyCells, ref readOnlyRows);
                }
                this.InputLoadTwoWaySlabBaseLoad.loadGrid.ReadOnlyCells = readOnlyCells;
                this.InputLoadTwoWaySlabBaseLoad.loadGrid.ReadOnlyRows = readOnlyRows;

                readOnlyCells = null;
                readOnlyRows = null;
                for (int i = 0; i < viewModel.Loads.Length; i++)
                {
                    InputLoadSlabVM load = viewModel.Loads[i] as InputLoadSlabVM;
                    // The direction grid locks by the row's TypeCheckDirection instead of its
                    // combination type.
                    this.InputLoadTwoWaySlabDirections.SetReadOnlyCells(viewModel, load.TypeCheckDirection, i, load.Use, ref readOnlyCells, ref readOnlyRows);
                }
                this.InputLoadTwoWaySlabDirections.directionGrid.ReadOnlyCells = readOnlyCells;
                this.InputLoadTwoWaySlabDirections.directionGrid.ReadOnlyRows = readOnlyRows;
                // Runs after the locks are rebuilt; inside a multi-edit it sends nothing.
                viewModel.Edit();
            }
        }

        private void GridBeginMultiEdit(object sender, EventArgs e)
        {
            viewModel.BeginMultiEdit();
        }

        private void GridEndMultiEdit(object sender, EventArgs e)
        {
            viewModel.EndMultiEdit();
        }
    }

    /// <summary>
    /// Gathers the data the control needs from the selected section and the host view model and
    /// owns one InputLoadSlabVM per combination type.
    /// </summary>
    public class InputLoadTwoWaySlabControlVM
    {
        Services.Concrete.ServicePoint.ISingleCheckSection selectedSingleCheckSection;
        Concrete.SingleCheckProject.InputLoadsSlab loads;
        UI.Concrete.ServicePoint.SingleCheckViewModel viewModel;

        public InputLoadTwoWaySlabControlVM(Services.Concrete.ServicePoint.ISingleCheckSection selectedSingleCheckSection, SingleCheckViewModel viewModel)
        {
            this.selectedSingleCheckSection = selectedSingleCheckSection;
            // The explicit cast throws InvalidCastException unless the section is a
            // StandardSlabExtreme.
            this.loads = ((StandardSlabExtreme)selectedSingleCheckSection).LoadingInSlab;
            this.viewModel = viewModel;

            // Starts true so single edits notify before any multi-edit.
            canDeleteResults = true;

            // All eight rows are built up front over the same InputLoadsSlab; Loads only chooses
            // which of them to show.
            fundamentalLoad = new InputLoadSlabVM(loads, CombinationType.FundamentalCombination);
            accidentalLoad = new InputLoadSlabVM(loads, CombinationType.AccidentalCombination);
            fatigueLoad = new InputLoadSlabVM(loads, CombinationType.FatigueLoadCombination);
            fatigueCyclicLoad = new InputLoadSlabVM(loads, CombinationType.FatigueCyclicLoadCombination);
            characteristicLoad = new InputLoadSlabVM(loads, CombinationType.CharacteristicCombination);
            frequentLoad = new InputLoadSlabVM(loads, CombinationType.FrequentCombination);
            quasiPermanentLoad = new InputLoadSlabVM(loads, CombinationType.QuasiPermanentCombination);
            fireResistanceLoad = new InputLoadSlabVM(loads, CombinationType.FireCombination);
        }

        public Services.Concrete.ReinforcedSection.IReinforcedSection ReinfSection
        {
            get
            {
                return selectedSingleCheckSection.ReinfSection;
            }
        }

        public SetupPresenter SetupPresenter
        {
            get
            {
                return viewModel.Project.ResultPresentationSetting;
            }
        }

        public bool EnableForceTable
        {
            get
            {
                // When false, SetReadOnlyCells in the base-load view locks whole rows instead of
                // cells.
                return viewModel.IsStandAloneRCS;
            }
        }

        public StructModel.Structure.TwoWaySlabType TwoWaySlabType
        {
            get
            {
                // Read from the member's concrete member data on every call, so it follows changes
                // to that data.
                return (selectedSingleCheckSection.CheckMember as CI.DataModel.IMemberAttributes).GetAttribute<Services.MemberData.Concrete.IConcreteMemberData>().TwoWaySlabType;
            }
        }

        /// <summary>
        /// Builds a new array on each call. EN gives fundamental, accidental, both fatigue rows
        /// when FatigueCheck is on, characteristic, frequent only for the UK annex,
        /// quasi-permanent, and fire when FireResistanceCheck is on; IS gives five rows; any other
        /// code gives an empty array. Example: EN with fatigue and fire on and a non-UK annex gives
        /// 7 rows.
        /// </summary>
        public object[] Loads
        {
            get
            {
                List<InputLoadSlabVM> vmList = new List<InputLoadSlabVM>();
                switch (viewModel.Project.ProjectData.Code)
                {
                    case Setup.CountryCode.EN:
                        vmList.Add(fundamentalLoad);
                        vmList.Add(accidentalLoad);
                        CI.ProjectData.IProjectDataEc projectDataEc = viewModel.Project.ProjectData.CodeDependentData as CI.ProjectData.IProjectDataEc;
                        CI.ProjectData.IProjectData projectData = viewModel.Project.ProjectData;
                        if (projectDataEc != null && projectDataEc.FatigueCheck)
                        {
                            vmList.Add(fatigueLoad);
                            vmList.Add(fatigueCyclicLoad);
                        }
                        vmList.Add(characteristicLoad);
                        if (projectDataEc != null && projectDataEc.AnnexCode == Services.Setup.NationalAnnexCode.UK)
                            vmList.Add(frequentLoad);
                        vmList.Add(quasiPermanentLoad);
                        if (projectData != null && projectData.FireResistanceCheck)
                            vmList.Add(fireResistanceLoad);
                        break;
                    case Setup.CountryCode.IS:
                        vmList.Add(fundamentalLoad);
                        vmList.Add(accidentalLoad);
                        vmList.Add(characteristicLoad);
                        vmList.Add(frequentLoad);
                        vmList.Add(quasiPermanentLoad);
                        break;
                }
                return vmList.Cast<object>().ToArray();
            }
        }

        #region Edit
        internal void Edit()
        {
            // While a multi-edit is open the notification is skipped and left to EndMultiEdit.
            if (canDeleteResults)
            {
                loads.NotifyPropertyChanged(null);
            }
        }

        internal void BeginMultiEdit()
        {
            canDeleteResults = false;
        }

        internal void EndMultiEdit()
        {
            canDeleteResults = true;
            // Sends one notification even if no cell changed during the group edit, covering all
            // edits held back since BeginMultiEdit.
            loads.NotifyPropertyChanged(null);
        }
        #endregion

        /// <summary>
        /// False only between BeginMultiEdit and EndMultiEdit.
        /// </summary>
        bool canDeleteResults;

        InputLoadSlabVM fundamentalLoad;
        InputLoadSlabVM accidentalLoad;
        InputLoadSlabVM fatigueLoad;
        InputLoadSlabVM fatigueCyclicLoad;
        InputLoadSlabVM characteristicLoad;
        InputLoadSlabVM quasiPermanentLoad;
        InputLoadSlabVM frequentLoad;
        InputLoadSlabVM fireResistanceLoad;
    }
}
