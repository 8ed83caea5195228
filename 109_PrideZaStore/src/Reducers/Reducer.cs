/*
 * Turns the current State and an action into a new State. Invoke applies the action, or each
 * member of an ActionSequence in order, bumps Id once, and records the result in undo history by
 * action type. Save handling runs last. InvokeInternal first sets simple fields by action type and
 * then passes the action through the sub-reducers in a fixed order. Later reducers read fields of
 * newState that earlier ones have just set. The last history step is passed as the previous state
 * to the connection and substructure reducers.
 */
using System.Reflection;
using CI.Common.Store.Actions;
using CI.Common.Store.History;
using CI.DataModel;
using Redux;
using CI.Common.Models.Changes;
using CI.Common.Store.Model.Changes;
using CI.Common.Store.Model.LogEntries;
using PrideZa.AppAutomation;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using PrideZa.Store.Actions;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using PrideZa.Store.Model;
using CI.ServicesCommon;

namespace PrideZa.Store.Reducers
{
    public sealed class Reducer
    {

        private static readonly PrideZa.Diagnostics.IIdeaLogger ideaLogger = PrideZa.Diagnostics.IdeaDiagnostics.GetLogger("ccm.store.reducer");
        public Reducer(IStateHistory<State> history, IModuleService moduleService, ILibEntityReposFactory libEntityReposFactory, IConnControlService conAutomation)
        {
            this.libEntityReposFactory = libEntityReposFactory;
            stateHistory = history;
            this.moduleService = moduleService;
            appSettingsReducer = new AppStatePersistentReducer();
            this.conAutomation = conAutomation;
            ConnectionReducer = new ConnectionReducer(conAutomation, moduleService);
        }

        public State Invoke(State currentState, IAction action)
        {
            // Only properties of newState are assigned from here on, and currentState itself is
            // never reassigned.
            State newState = new State(currentState);

            // The local function captures newState, so when CloseProject returns a replacement,
            // the later actions in the same sequence work on that replacement. A close skips
            // InvokeInternal, so no sub-reducer runs for it.
            void invoke(IAction a)
            {
                Log(a);
                if(a is CloseProjectAction cp)
                {
                    newState = cp.CloseProject(newState, moduleService);
                }
                else
                {
                    InvokeInternal(newState, a);
                }
            }

            // For a sequence [A, B], B sees what A changed, because both act on the same newState.
            if (action is ActionSequence acs)
            {
                foreach (var act in acs)
                    invoke(act);
            }
            else
            {
                invoke(action);
            }

            // Id goes up by one per Invoke call, whether the action is single or a sequence, and
            // even if nothing changed.
            newState.Id++;

            // The reset check comes first and wins. A CloseProjectAction is not historical, yet it
            // is still added to history, and then undo/redo is cleared.
            if (IsResetHistoryAction(action))
            {
                stateHistory?.Add(newState);
                stateHistory?.ResetUndoRedo();
            }
            else if (IsHistoricalAction(action))
            {
                // For a sequence this is true if any member is historical, so select plus busy is
                // not recorded, while select plus a connection change is.
                stateHistory?.Add(newState);
            }

            FinishAction(action, newState);
            return newState;
        }

        private void FinishAction(IAction action, State newState)
        {
            // Only the first SaveProjectAction in a sequence is invoked.
            if (FirstOrDefaultAction(action, a => a is SaveProjectAction) is SaveProjectAction saveAction)
            {
                saveAction.Invoke();
                // After the save, the changed flag, the change log and the connection dirty marks
                // are reset, and the saved state is added to history.
                newState.ConnectionsChanged = false;
                stateHistory?.Add(newState);

                newState.ItemsChangeLog = newState.ItemsChangeLog.Clear();
                newState.Connection = ConnectionReducer.SetAllNotDirtyState(newState.Connection);

            }

        }

        /// <summary>
        /// Runs once per member of a sequence, so each member's message is logged rather than one
        /// line for the sequence.
        /// </summary>
        private static void Log(IAction action)
        {
            // Opening or creating a project first writes a banner with the executing assembly's
            // version, so each project's log lines start after it.
            if (action is OpenProjectAction || action is CreateProjectAction)
            {
                ideaLogger.LogInformation($"========== {Assembly.GetExecutingAssembly().GetName().Version} ==========");
            }
            ideaLogger.LogInformation(action.GetMessage4Logger());
        }

        private readonly IStateHistory<State> stateHistory;
        private readonly IModuleService moduleService;
        private readonly AppStatePersistentReducer appSettingsReducer;
        private readonly ILibEntityReposFactory libEntityReposFactory;
        private readonly IConnControlService conAutomation;
        private readonly IConnectionReducer ConnectionReducer;

        private void InvokeInternal(State newState, IAction action)
        {
            // There is no default case, so other action types reach only the sub-reducers below.
            switch (action)
            {
                case SetBusyStateAction setBusyStateAction:
                {
                    newState.IsBusy = setBusyStateAction.IsBusy;
                    break;
                }
                case SetBimAppStatusAction setBimAppStatusAction:
                {
                    newState.IsBimConnected = setBimAppStatusAction.IsBimConnected;
                    break;
                }
                case SelectItemsAction selectItemsAction:
                {
                    newState.SelectedItems = selectItemsAction.SelectedItems;
                    break;
                }
                case SelectMaterialItemAction selectItemAction:
                {
                    newState.SelectedMaterialItem = selectItemAction.SelectedItem;
                    break;
                }
                case PositionChangedAction positionChangedAction:
                {
                    // SetItem returns the map with positions for that type replaced, and that map
                    // must be assigned back.
                    newState.SavedPositions =
                        newState.SavedPositions.SetItem(positionChangedAction.Type,
                            positionChangedAction.Positions);
                    break;
                }
                case OpenProjectAction openProjectAction:
                {
                    // Opening a project replaces every saved position instead of merging them.
                    newState.SavedPositions = openProjectAction.SavedPositions;
                    break;
                }
                case SetMaterialReadOnlyAction setMaterialReadOnlyAction:
                {
                    newState.IsReadOnlyMaterial = setMaterialReadOnlyAction.ReadOnly;
                    break;
                }
                case ConnectionChangedAction:
                {
                    // In the shown code, this flag is cleared only by FinishAction after a save.
                    newState.ConnectionsChanged = true;
                    break;
                }
            }

            // Project and StructuralModel are reduced first, so the reducers below read the
            // updated project and storage through newState.
            newState.Project = ProjectReducer.Invoke(newState.Project, action);
            newState.StructuralModel = StructuralModelReducer.Invoke(newState.StructuralModel, action);

            if (action is SetModifiedModelItemAction || action is DeleteModifiedMaterialItemAction || action is UpdateCssOfDesignMemberAction)
            {
                // After model item, material or member cross-section edits, library entities from
                // the current storage are exported to the project's temporary repository file. The
                // using disposes the repository even if the export throws.
                using (ILibEntityRepository repository = libEntityReposFactory.GetAttached(string.Empty, newState.Storage, newState.Project.ProjectInfo.CountryCode))
                {
                    repository.ExportToFile(newState.Project.ProjectLocation.TempLibEntReposFile());
                }
            }
            
            newState.LocalConnections = LocalItemsReducer.InvokeConnections(newState.LocalConnections, action);
            newState.ItemsChangeLog = ChangeLogReducer.Invoke(newState.ItemsChangeLog, action);
            newState.ImportMessages = MessagesReducer.Invoke(newState.ImportMessages, action);

            newState.AppStatePersistent = appSettingsReducer.Invoke(newState.AppStatePersistent, action);
            newState.AppStateNotPersistent = AppStateNotPersistentReducer.Invoke(newState, action);
            // The previous state is the newest history entry, or a fresh State when history is
            // empty.
            var lastState = stateHistory.NumberOfHistoricalSteps > 0
                ? stateHistory.GetStepByIndex(stateHistory.NumberOfHistoricalSteps - 1)
                : new State();
            // ConnectionReducer must run before SubstructureReducer, which reads
            // newState.Connection.States to find edited connections.
            newState.Connection = ConnectionReducer.Invoke(action, newState, lastState);
            newState.Substructures = SubstructureReducer.Invoke(newState, action, conAutomation, lastState, moduleService);
        }

        /// <summary>
        /// Only the five listed types are excluded, so any other action type, including a new one,
        /// is recorded in undo history.
        /// </summary>
        private static bool IsHistoricalAction(IAction action) =>
            PredicateAction(action, a => a switch
            {
                CloseProjectAction _ or SelectItemsAction _ or SelectMaterialItemAction _ or SetBusyStateAction _ or 
                    SetBimAppStatusAction _ => false,
                _ => true,
            });

        private static bool IsResetHistoryAction(IAction action) =>
            PredicateAction(action, a =>
                a switch
                {
                    CreateProjectAction _ or OpenProjectAction _ or ImportAction _ or SynchronizeAction _ or CloseProjectAction _ or SetAppSettingsActions _ => true,
                    _ => false,

                });

        /// <summary>
        /// The result is true if any member of a sequence matches and false for an empty sequence.
        /// A single action is tested directly.
        /// </summary>
        private static bool PredicateAction(IAction action, System.Predicate<IAction> predicate)
        {
            if(action is ActionSequence acs)
            {
                var actCount = acs.Count;
                for (int i = 0; i < actCount; i++)
                {
                    if (predicate(acs[i]))
                        return true;
                }
            }
            else
            {
                return predicate(action);
            }
            return false;
        }

        /// <summary>
        /// Returns the first matching member of a sequence, or the action itself if it matches, and
        /// null if nothing matches.
        /// </summary>
        private static IAction FirstOrDefaultAction(IAction action, System.Predicate<IAction> predicate)
        {
            if (action is ActionSequence acs)
            {
                var actCount = acs.Count;
                for (int i = 0; i < actCount; i++)
                {
                    if (predicate(acs[i]))
                        return acs[i];
                }
            }
            else
            {
                if (predicate(action))
                    return action;
            }
            return null;
        }


    }
}
