/*
 * Produces the next SMemberState for each dispatched action. Undo/redo actions skip reduction: the
 * state comes from the history carried by the action, then the library object and the connection
 * model and selection are refreshed, with failures logged instead of thrown. Any other action is
 * applied to a copy from With(), one step at a time when it is a sequence, and each step passes
 * through ProcessAction into Send, which runs a chain of sub-reducers on that copy. Afterwards the
 * optional history gets a checkpoint unless the action is a CloseProjectAction, and the redo list
 * is also cleared when the action's type GUID is in s_updatableConnections.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using App.Actions;
using CI.Common.Store.Actions;
using CI.Common.Store.History;
using GALVENO.StructModel.Structure;
using SyneLin;
using PrideZa.Diagnostics;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.Services;
using PrideZa.SMemberStore.States;
using Redux;

namespace PrideZa.SMemberStore.Reducers
{
  public class SMemberReducers
  {
    #region Logger

    private static readonly IIdeaLogger _logger = LoggerFactory.GetLogger("SMemberReducers", LoggerCreationOptions.Default);

    #endregion

    private readonly ActionMapper _actionMapper = new ActionMapper();

    private readonly IConnControlServiceMember connControlService;
    private readonly ITelemetryService _telemetryService;
    private readonly ConnectionReducer2 modelBuilder;
    private readonly IStateHistory<SMemberState>? history;
    private readonly ILibEntityReposFactory libEntityReposFactory;

    /// <summary>
    /// Type GUIDs of actions that mark a history point, meaning a checkpoint plus a cleared redo
    /// list. It holds only EditConnectionAction's GUID and is read by IsHistoryPointAction.
    /// </summary>
    private static readonly HashSet<Guid> s_updatableConnections = [.. new[] { typeof(EditConnectionAction).GUID }];


    public SMemberReducers(IModelBuilderService<ISubStructure, ISubStructureGeometry, ISubStructureLoading, object, object> modelBuilder, IStateHistory<SMemberState>? history, IConnControlServiceMember conControlService, ILibEntityReposFactory libEntityReposFactory, ITelemetryService telemetryService)
    {
      this.libEntityReposFactory = libEntityReposFactory;
      this.history = history;
      // The model-builder service is wrapped so that Send can rebuild connection data from the
      // substructure, member operations and settings of the reduced input model.
      this.modelBuilder = new ConnectionReducer2(modelBuilder);
      this.connControlService = conControlService;
      this._telemetryService = telemetryService;
    }

    /// <summary>
    /// SMemberReducers
    /// </summary>
    /// <param name="currentState">current state</param>
    /// <param name="action">next action</param>
    /// <returns>new state</returns>
    public SMemberState Invoke(SMemberState currentState, IAction action)
    { 
      if (action is UndoRedoAction undoRedoAction)
      {
        this.CheckProperAction(action);

        SMemberState state = null;
        // A negative Value undoes, while zero or a positive Value redoes. Both use the History
        // carried by the action, not this.history.
        if (undoRedoAction.Value < 0) // undo
        {
          state = undoRedoAction.History.Undo();
        }
        else // redo
        {
          state = undoRedoAction.History.Redo();
        }

        // Trace.Assert also fires in release builds, and it reports the invalid project id as its
        // message.
        System.Diagnostics.Trace.Assert(ProjectIdValidator.IsValid(state.InputModel.ProjectId), state.InputModel.ProjectId);
        try{
          // The repository is disposed in the finally block even if the update throws. Any
          // exception from creating, updating or disposing it is logged, and the undo/redo still
          // goes on to refresh the connection.
          ILibEntityRepository repo = libEntityReposFactory.CreateRepository(String.Empty, state.InputModel.ProjectId, state.Project.Library.Id);
        
          try{
            repo.UpdateLibraryObject(state.Project.ProjectLocation.LibraryObject);
          }finally{
            if (repo != null){
              repo.Dispose();
            }
          }
        }catch(Exception exc){
          _logger.LogError("Updating check library object", exc);
        }

        try
        {
          // The model is updated with the restored state's connection id before the selection is
          // refreshed, so the selection reflects the restored model.
          this.connControlService.UpdateModel(state, state.InputModel.ConnectionId);
          this.connControlService.UpdateSelection();
        }catch(Exception exc){
          _logger.LogError("Updating connection", exc);
        }

        return state;
      }

      // The module's open of its start project (051's SMemberModule) is the project's open and the
      // choice of the substructure it names, applied as one sequence.
      if (action is OpenProjectFromJsonAction openFromJson)
      {
        // The open is rewritten as a two-step sequence, open the project and then select the
        // substructure. Both steps reduce the same state copy, and afterwards the checkpoint rules
        // see an ActionSequence.
        action = new ActionSequence(openFromJson.Project).Then(new SetCurrentSubStructureId(openFromJson.Options.SubStructureId, openFromJson.Options.CheckService));
      }

      // This working copy is changed in place through setters by Send, or replaced through ref by
      // ProcessAction on CloseProjectAction.
      SMemberState newState = currentState.With();
      var updateHistory = false;
      if (action is ActionSequence && action is ActionSequence actionSequence)
      {
        foreach (IAction next in actionSequence)
        {
          ProcessAction(next, ref newState, ref updateHistory);
        }
      }
      else
      {
        ProcessAction(action, ref newState, ref updateHistory);
      }

      // A history point starts a new branch, so its checkpoint is followed by clearing redo. Other
      // actions, apart from CloseProjectAction, only add a checkpoint. When history is null, both
      // steps do nothing.
      if (this.IsHistoryPointAction(action))
      {
        this.history?.CreateCheckPoint(newState);
        this.history?.CleanRedoList();
      }
      else if (this.IsAddAction(action))
      {
        this.history?.CreateCheckPoint(newState);
      }

      return newState;
    }

    /// <summary>
    /// Creates new State
    /// </summary>
    /// <param name="action">next action</param>
    /// <param name="state">updated next state</param>
    /// <param name="updateHistory">boolean flag, whether is a new histore state needed</param>
    private void ProcessAction(IAction action, ref SMemberState state, ref bool updateHistory)
    {
      this.CheckProperAction(action);
      // CloseProjectAction does not run the reducer chain in Send. The action itself returns the
      // replacement state after releasing project resources.
      if (action is CloseProjectAction closeProjectAction)
      {
        this._telemetryService?.SendAction();
        state = closeProjectAction.ReleaseProjectResources(state);
      }
      else
      {
        Send(action, state);
      }

      updateHistory = updateHistory || IsUpdatableAction(action);
    }

    /// <summary>
    /// Checks whether action is proper action and logs it
    /// </summary>
    /// <param name="action">next action</param>
    private void CheckProperAction(IAction action)
    {
      // Open, create and assign actions get an extra debug line. The declaring type name it logs
      // resolves to SMemberReducers.
      if (action is OpenProjectAction || action is CreateProjectAction || action is AssignProjectAction)
        _logger.LogDebug(string.Format("{0} was requested to increase checkpoint", MethodBase.GetCurrentMethod().DeclaringType.Name));

      _logger.LogDebug(action.ToString());
    }

    /// <summary>
    /// Converts action into new state
    /// </summary>
    /// <param name="action">next action</param>
    /// <param name="state">old state</param>
    private void Send(IAction action, PrideZa.SMemberStore.States.SMemberState state)
    {
      // The project reference is captured before reduction. If ProjectReducer returns a different
      // instance, a new project was opened, and the undo history is cleared.
      IIdeaProject currentProject = state.Project;

      state.SetProject(ProjectReducer.Reduce(state.Project, action, this._telemetryService));

      // clean stack
      // if project manager has opened new idea project
      if (currentProject != state.Project)
      {
        this.history?.Clear();
      }

      if (action is SelectMaterialItemAction selectMaterialItemAction)
      {
        state.SetSelectedMaterialItem(selectMaterialItemAction.SelectedContainerMaterialDO);
      }
      else if (action is SetMaterialReadOnlyAction readOnlyAction)
      {
        state.SetMaterialReadOnly(readOnlyAction.IsReadOnly);
      }

      state.SetAppStatePersistent(AppStateReducer.Reduce(state.AppStatePersistent, action));

      // The order of steps matters. Connection data reads the substructure from the input model
      // set here, and check results read both this input model and the AppStatePersistent settings
      // reduced just above.
      state.SetInputModel(
        this._actionMapper.Reduce(
          state.InputModel,
          action,
          state.ChangeLogger,
          this.libEntityReposFactory,
          state.Project));
      state.SetJointData(state.UpdateJointData(action, this.connControlService));

      ISubStructure subStructure = state.InputModel?.GetSubStructure();
      state.SetConnectionData(
        this.modelBuilder.Reduce(
          state.Guid,
          state.Project,
          subStructure,
          state.GetMemberOperations(subStructure),
          state.InputModel.ModelBuildingType,
          state.InputModel?.GetCalculationSettings(),
          state.InputModel?.GetContainerStorage(),
          action));

      state.SetCheckResults(
        CheckResultsWriter.Reduce(
          state.CheckResults,
          state.Guid,
          state.Project,
          state.InputModel,
          action,
          _telemetryService,
          state.InputModel.AppSettings,
          state.AppStatePersistent.Settings));
      state.SetNonConformities(NonConformityReducer.Reduce(state.NonConformities, action));
      state.SetAppStateNotPersistent(
        MemberStateReducer.Reduce(
          state.AppStateNotPersistent,
          action,
          state.ChangeLogger,
          state));
      // Cleaning runs last, so it uses the project location and the member id from the fully
      // reduced state.
      ProjectLocationCleaner.Process(state.Project.ProjectLocation, state.InputModel.MemberId, action);
    }

    private bool IsUpdatableAction(IAction action)
    {
      return action is UpdateCrossSectionAction
        || action is UpdateMaterialAction
        || action is AssignCrossSectionAction;
    }
    private bool IsAddAction(IAction action)
    {
      // Every action except CloseProjectAction counts as an add action and creates a checkpoint.
      return action is CloseProjectAction
        ? false
        : true;
    }

    private bool IsHistoryPointAction(IAction action)
    {
      // The lookup uses the runtime type's GUID, so only action types whose GUID was registered in
      // s_updatableConnections match.
      return s_updatableConnections.Contains(action.GetType().GUID);
    }

  }
}
