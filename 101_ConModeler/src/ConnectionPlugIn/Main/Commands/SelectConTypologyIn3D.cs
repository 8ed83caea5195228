/*
 * Runs a multi-selection of beams and plates in the 3D scene and turns the picked entities into a
 * connection typology. When the selection command completes, the service returns the properties of
 * the picked items. Each helper plate is replaced by its parent entity ID and each cross-section
 * by its operation ID, and the distinct IDs fetch a ConTypology that becomes SelectedTypology.
 * SelectionInProgress follows the controller's start and completion events, PresentIn3DScene
 * passes a typology's member operation IDs to a scene regeneration, and Dispose detaches the
 * controller events.
 */
using ConDesignBrowserUI;

using CI.Commands.Selection;
using CI.DataModel;
using GALVENO.UI.Common.Commands.Selection;
using GALVENO.UI.Common.Selection;

using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.ConnectionPlugIn.Service.Scene3D;

using PrideZa.ConDesignProposer.Common;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace ConModeler.ConnectionPlugIn.Main.Commands
{
    using CI.Common;
    using GALVENO.ServicePresentationManager.Selection;
    using GALVENO.UI.Common.Commands;

    internal class SelectConTypologyIn3D : NotifyPropertyChangedImpl, IConTypologySelection, IDisposable
    {
        private bool selectionInProgress = false;
        private bool disposedValue;

        private ISelectionController mySelController;

        private IConnectionEditorDAL myConEditorDAL;

        private ConnectionDrawingSetup myDrawingSetup;
        private CheckSetupData myCheckSetup;

        /// <summary>
        /// Starts as an empty typology rather than null; it is set to null when a completed
        /// selection picked nothing.
        /// </summary>
        private ConTypology mySelectedTypology = new ConTypology();

        public SelectConTypologyIn3D(
            ISelectionController selController,
            IConnectionEditorDAL conEditorDAL,
            ConnectionDrawingSetup drawingSetup,
            CheckSetupData checkSetup)
        {
            var selector = new BeamAndPlateSelector();
            ISelectionCommandContext context = new SelectionCommandContext()
            {
                Controller = selController,
                Selector = selector
            };

            mySelController = selController;
            myConEditorDAL = conEditorDAL;

            myDrawingSetup = drawingSetup;
            myCheckSetup = checkSetup;

            // The cast relies on MultiSelectionCommand deriving from AsyncCommandBase to reach
            // CommandCompleted; statuses other than Completed leave the selector and
            // SelectedTypology untouched.
            SelectionCommand = new MultiSelectionCommand(null, context, null);
            (SelectionCommand as AsyncCommandBase).CommandCompleted += (s,arg) =>
            {
                // Selection is finished
                if (arg.Status == CommandStatus.Completed)
                {
                    if (selector.SelectedItems.Any())
                    {
                        // Get the data for selected entities from 3D scena
                        conEditorDAL.GetCMEntityPropertiesList(selector.SelectedItems, (IEnumerable<CMEntityInfo> ret) =>
                        {
                            // A null result leaves SelectedTypology unchanged, and an entity that
                            // is neither a helper plate with a positive parent ID nor a
                            // cross-section adds no ID.
                            if (ret != null)
                            {
                                List<int> ids = new List<int>();
                                // first find id of entities where parent entity of type HelperPlate is stored
                                foreach (CMEntityInfo info in ret)
                                {
                                    // in case of HelperPlate take into account parent entity
                                    if (info.ParentEntityID > 0 && info.EntityType == EntityType.HelperPlate)
                                    {
                                        ids.Add(info.ParentEntityID);
                                    }

                                    // in case of CrossSection take into account operator of entity
                                    if (info.EntityType == EntityType.CrossSection)
                                    {
                                        ids.Add(info.OperationID);
                                    }
                                }

                                // Several picked entities can map to one ID: two cross-sections of
                                // operation 5 give [5, 5], and Distinct sends 5 once.
                                IEnumerable<int> idsToGet = ids.Distinct();
                                // then get connetion typology for all of them
                                conEditorDAL.GetConTypology(idsToGet, (ConTypology typo) =>
                                {
                                    // and raise setting selected beams for typology
                                    SelectedTypology = typo;
                                });
                            }
                        });
                    }
                    else
                    {
                        SelectedTypology = null;
                    }

                    // The selector is cleared after each completed run so the next selection
                    // starts empty.
                    selector.Reset();
                }
            };

            // The finish and cancel commands exist only when the controller implements
            // ISelectionControllerCommands; otherwise both properties stay null.
            if (selController is ISelectionControllerCommands selControllerCmds)
            {
                FinishSelectionCommand = selControllerCmds.OKCommand;
                CancelSelectionCommand = selControllerCmds.CancelCommand;
            }

            selController.SelectionCompleted += SelController_SelectionCompleted;
            selController.SelectionStarted += SelController_SelectionStarted;
        }

        /// <summary>
        /// Builds the list from each connected member's OperationId followed by the bearing
        /// member's, so connected members 3 and 4 on bearing member 7 give [3, 4, 7]; a null
        /// typology sends an empty list under the same key.
        /// </summary>
        public void PresentIn3DScene(ConTypology typology)
        {
            var addData = new AdditionalPresentationData();
            List<int> memberSelectionList = new List<int>();

            if (typology != null)
            {
                foreach (var con in typology.ConnectedMembers)
                {
                    memberSelectionList.Add(con.OperationId);
                }

                memberSelectionList.Add(typology.BearingMember.OperationId);
            }

            addData.Add("Selected_beams", memberSelectionList);
            myConEditorDAL.SceneRegenerateDesign(addData, myDrawingSetup, myCheckSetup);
        }

        private void SelController_SelectionStarted(object sender, EventArgs e)
        {
            SelectionInProgress = true;
        }

        private void SelController_SelectionCompleted(object sender, EventArgs e)
        {
            SelectionInProgress = false;
        }

        public bool SelectionInProgress
        {
            get { return selectionInProgress; }
            // PropertyChanged is raised on every set, even when the value does not change.
            set
            {
                selectionInProgress = value;
                OnPropertyChanged(nameof(SelectionInProgress));
            }
        }

        public ConTypology SelectedTypology
        {
            get { return mySelectedTypology; }
            set
            {
                mySelectedTypology = value;
                OnPropertyChanged(nameof(SelectedTypology));
            }
        }

        public ICommand SelectionCommand { get; private set; }

        public ICommand FinishSelectionCommand { get; private set; }

        public ICommand CancelSelectionCommand { get; private set; }

        /// <summary>
        /// The disposedValue guard turns repeated calls into no-ops; only the controller's started
        /// and completed handlers are detached here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    mySelController.SelectionCompleted -= SelController_SelectionCompleted;
                    mySelController .SelectionStarted -= SelController_SelectionStarted;
                    mySelController = null;
                }
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
}
