using System.Collections.Immutable;
using System.Diagnostics;
using CI.DataModel;
using CI.ProjectData;
using GALVENO.Services.NonConformity;
using SyneLin;
using SyneLin.ConnectionBuilder;
using PrideZa.Structure.Results;

namespace PrideZa.SMemberStore.States
{
	/// <summary>
	/// Snapshot of one application state. Copies share references to all their parts, so those
	/// parts must be replaced, not mutated, to keep earlier states unchanged.
	/// </summary>
	[DebuggerDisplay("Id={Id}")]
	public class SMemberState : CI.ProjectData.ITalvoRixlicationState
	{
		private int _id;

		private IIdeaProject _project;

		private bool _isReadOnlyMaterial;

		/// <summary>
		/// Created fresh for each instance and not copied by CopyFrom, so every state, including a
		/// copy, starts with its own empty change log.
		/// </summary>
		private readonly ChangeLogger _actionChanges = new ChangeLogger();

		private InputModel _data;

		private Connection _connection;

		private object _generatedModel;

		private Results _results;

		private ImmutableList<INonConformityIssue> _nonconformities;

		private SelectedItemItem _selectedMaterialItem;

		private AppStatePersistent _appStatePersistent;

		private AppStateNotPersistent _appStateNotPersistent;

		public int Id
		{
			get
			{
				return _id;
			}
			internal set
			{
				_id = value;
			}
		}

		public IIdeaProject Project
		{
			get
			{
				return _project;
			}
			internal set
			{
				_project = value;
			}
		}

		/// <summary>
		/// Null when Data is null; otherwise delegates to InputModel.Storage, which may itself be
		/// null.
		/// </summary>
		public IContainerStorage Storage
		{
			get
			{
				InputModel data = Data;
				if (data == null)
				{
					return null;
				}
				return data.Storage;
			}
		}

		/// <summary>
		/// Explicit interface member exposing the concrete AppStateNotPersistent through the
		/// interface type.
		/// </summary>
		IAppStateNotPersistent ITalvoRixlicationState.AppStateNotPersistent => AppStateNotPersistent;

		public bool IsReadOnlyMaterial
		{
			get
			{
				return _isReadOnlyMaterial;
			}
			internal set
			{
				_isReadOnlyMaterial = value;
			}
		}

		public ChangeLogger ActionChanges => _actionChanges;

		public InputModel Data
		{
			get
			{
				return _data;
			}
			internal set
			{
				_data = value;
			}
		}

		public Connection Connection
		{
			get
			{
				return _connection;
			}
			internal set
			{
				_connection = value;
			}
		}

		public object GeneratedModel
		{
			get
			{
				return _generatedModel;
			}
			internal set
			{
				_generatedModel = value;
			}
		}

		public Results Results
		{
			get
			{
				return _results;
			}
			internal set
			{
				_results = value;
			}
		}

		public ImmutableList<INonConformityIssue> Nonconformities
		{
			get
			{
				return _nonconformities;
			}
			internal set
			{
				_nonconformities = value;
			}
		}

		public SelectedItemItem SelectedMaterialItem
		{
			get
			{
				return _selectedMaterialItem;
			}
			internal set
			{
				_selectedMaterialItem = value;
			}
		}

		public AppStatePersistent AppStatePersistent
		{
			get
			{
				return _appStatePersistent;
			}
			internal set
			{
				_appStatePersistent = value;
			}
		}

		public AppStateNotPersistent AppStateNotPersistent
		{
			get
			{
				return _appStateNotPersistent;
			}
			internal set
			{
				_appStateNotPersistent = value;
			}
		}

		public SMemberState()
		{
			// A new state (the store's first, or the one a closed project leaves) starts with empty app
			// states, which the reducers copy and change, and with no non-conformities (020's
			// NonConformityReducer adds to and clears the list).
			AppStatePersistent = new AppStatePersistent();
			AppStateNotPersistent = new AppStateNotPersistent { DrawingSetup = new DrawingSetup(), ResultsDrawingSetup = new PrideZa.Structure.Presentation.ResultsDrawingSetup() };
			Nonconformities = ImmutableList<INonConformityIssue>.Empty;
		}

		/// <summary>
		/// The names the reducers and the module read the project, the input model and the results by.
		/// </summary>
		public IIdeaProject IdeaProject => Project;

		public InputModel InputModel => Data;

		public Results ResultsData => Results;

		/// <summary>
		/// The view's state (drawing and results drawing setup, selection, mode) under the name 051's
		/// results view models read it by.
		/// </summary>
		public AppStateNotPersistent View => AppStateNotPersistent;

		/// <summary>The input model under the name 051's ribbon and results view models read it by.</summary>
		public InputModel Input => Data;

		/// <summary>
		/// The state a closed project leaves: nothing open, nothing calculated.
		/// </summary>
		public static SMemberState GetEmptyState()
		{
			return new SMemberState();
		}

		/// <summary>
		/// A copy for a reducer to change: it shares every part with this state (see CopyFrom).
		/// </summary>
		public SMemberState With()
		{
			return new SMemberState(this);
		}

		public void SetProject(IIdeaProject project)
		{
			Project = project;
		}

		public void SetInputModel(InputModel inputModel)
		{
			Data = inputModel;
		}

		public void SetMaterialReadOnly(bool isReadOnly)
		{
			IsReadOnlyMaterial = isReadOnly;
		}

		public void SetAppStatePersistent(AppStatePersistent appStatePersistent)
		{
			AppStatePersistent = appStatePersistent;
		}

		public void SetAppStateNotPersistent(AppStateNotPersistent appStateNotPersistent)
		{
			AppStateNotPersistent = appStateNotPersistent;
		}

		public void SetNonConformities(ImmutableList<INonConformityIssue> nonConformities)
		{
			Nonconformities = nonConformities;
		}

		/// <summary>
		/// The other names the reducers use: the change log of the action being reduced, the
		/// results (check and FEM) and the non-conformities, and the analysis model built from the
		/// input (GeneratedModel, which the model builder reduces).
		/// </summary>
		public ChangeLogger ChangeLogger => ActionChanges;

		public Results CheckResults => Results;

		public ImmutableList<INonConformityIssue> NonConformities => Nonconformities;

		/// <summary>The non-conformities under the name 051's member module reads them by.</summary>
		public ImmutableList<INonConformityIssue> NonConformityIssues => Nonconformities;

		public object Guid => GeneratedModel;

		public void SetCheckResults(Results results)
		{
			Results = results;
		}

		public void SetConnectionData(object generatedModel)
		{
			GeneratedModel = generatedModel;
		}

		public void SetJointData(Connection connection)
		{
			Connection = connection;
		}

		public void SetSelectedMaterialItem(SelectedItemItem selectedMaterialItem)
		{
			SelectedMaterialItem = selectedMaterialItem;
		}

		/// <summary>
		/// Builds a state that shares every reference with source but has a new ChangeLogger.
		/// </summary>
		public SMemberState(SMemberState source)
		{
			CopyFrom(source);
		}

		/// <summary>
		/// Shallow copy: Data, Connection, Results, Project and the app-state objects are shared
		/// with source. Nonconformities is an ImmutableList, so sharing it cannot leak changes.
		/// ActionChanges is deliberately left out and stays this instance's own.
		/// </summary>
		private void CopyFrom(SMemberState source)
		{
			Id = source.Id;
			AppStatePersistent = source.AppStatePersistent;
			Data = source.Data;
			Connection = source.Connection;
			GeneratedModel = source.GeneratedModel;
			Results = source.Results;
			Nonconformities = source.Nonconformities;
			Project = source.Project;
			IsReadOnlyMaterial = source.IsReadOnlyMaterial;
			AppStateNotPersistent = source.AppStateNotPersistent;
			SelectedMaterialItem = source.SelectedMaterialItem;
		}

		/// <summary>The app's persistent settings (its shared settings: code, units), under the name 051's member module and 020's
		/// calculation creator read them by.</summary>
		public AppStatePersistent Settings => AppStatePersistent;

		/// <summary>
		/// The project and the input model, under the names 051's ContainerStorageService reads them
		/// by (the project's library repository and model storage, the input's storage).
		/// </summary>
		public IIdeaProject BimApiModel => Project;

		public InputModel ContainerStorage => Data;

		/// <summary>
		/// The project's data, its calculation settings and its connections, under the names 051's
		/// ProjectService compares a state with the saved one by and saves the connections' results.
		/// </summary>
		public InputModel ProjectData => Data;

		public PrideZa.Structure.Services.CalculationSettings.CalculationSettings CalculationSettings => Data?.CalculationSettings;

		public Connection Connections => Connection;

		/// <summary>
		/// The joints after the action (020's SMemberReducers): those that the connection app holds
		/// edited, where it holds some, else the state's own.
		/// </summary>
		public Connection UpdateJointData(Redux.IAction action, PrideZa.SMemberStore.Services.IConnControlServiceMember connControlService)
		{
			return connControlService?.FindUpdatedDesignMember(this) ?? Connection;
		}

		/// <summary>
		/// The operations that the storage holds for the substructure's design members (by their ids,
		/// as 079's hidden calculator gathers them for the model builder).
		/// </summary>
		public System.Collections.Generic.IList<GALVENO.StructModel.Structure.IDesignMemberOperations> GetMemberOperations(GALVENO.StructModel.Structure.ISubStructure subStructure)
		{
			IContainer<GALVENO.StructModel.Structure.IDesignMemberOperations> operations = null;
			if (subStructure == null || Storage == null || !Storage.TryGetContainer(out operations))
			{
				return new System.Collections.Generic.List<GALVENO.StructModel.Structure.IDesignMemberOperations>();
			}

			var memberIds = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(subStructure.Geometry.DesignMembers, e => e.Id));
			return System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(operations, o => System.Linq.Enumerable.Contains(memberIds, o.Id)));
		}
	}
}
