using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using CI.DataModel;
using SyneLin.OpenModel.Message;
using GALVENO.StructModel;
using CI.ProjectData;
using SyneLin;
using PrideZa.Store.Model;

namespace PrideZa.Store.States
{
	public enum SubStructureResult
	{
		NotCalcuated,
		CalculationFinished,
		TooLargeDeformations,
		NotStable,
		PlasticityException,
		NormalStiffExceeded,
		MeshNotCalculated,
		UnknownEC
	}

	/// <summary>
	/// State of the whole application.
	/// </summary>
	public sealed class State : ITalvoRixlicationState
    {
		/// <summary>
		/// Store all changes per action here.
		/// </summary>
		public ChangeLogger ActionChanges { get; } = new ChangeLogger();

		#region Constructors

		/// <summary>
		/// Collections start empty rather than null.
		/// </summary>
		internal State()
		{
			ImportMessages = ImmutableList<OpenMessage>.Empty;
			SavedPositions = ImmutableDictionary<SelectedItemType, List<int>>.Empty;
			LocalConnections = ImmutableList<NotContaineredItem>.Empty;
			ItemsChangeLog = ImmutableList<ChangedItemRecord>.Empty; 
			SelectedItems = ImmutableList<SelectedItem>.Empty;
            Connection = new ReducerState();
            Substructures = new SubStructureStates();
		}

		/// <summary>
		/// Copies references only, so collections and sub-states are shared until a reducer
		/// replaces them. IsBusy and ActionChanges are not copied: IsBusy starts false and the copy
		/// gets a new ChangeLogger.
		/// </summary>
		internal State(State source)
		{
			Id = source.Id;
			ImportMessages = source.ImportMessages;
			IsBimConnected = source.IsBimConnected;
			LocalConnections = source.LocalConnections;
			Project = source.Project;
			SavedPositions = source.SavedPositions;
			SelectedItems = source.SelectedItems;
			SelectedMaterialItem = source.SelectedMaterialItem;
			StructuralModel = source.StructuralModel;
			IsReadOnlyMaterial = source.IsReadOnlyMaterial;
			ConnectionsChanged = source.ConnectionsChanged;
			ItemsChangeLog = source.ItemsChangeLog;

			AppStatePersistent = source.AppStatePersistent;
			AppStateNotPersistent = source.AppStateNotPersistent;
			Connection = source.Connection;
            Substructures = source.Substructures;
		}


		#endregion


		#region ITalvoRixlicationState

		IAppStateNotPersistent ITalvoRixlicationState.AppStateNotPersistent => AppStateNotPersistent;

		/// <summary>
		/// Not persistent state of application
		/// </summary>
		public AppStateNotPersistent AppStateNotPersistent { get; internal set; }

		/// <summary>
		/// Persistent state of application
		/// </summary>
		public AppStatePersistent AppStatePersistent { get; internal set; }

		/// <summary>
		/// Are connections changed (true) or are just added additional informations to a stored state (false)?
		/// </summary>
		public bool ConnectionsChanged { get; internal set; }

		/// <summary>
		/// Id of the state.
		/// </summary>		
		public int Id { get; internal set; }

		/// <summary>
		/// Messages comming from the BIM import
		/// </summary>		
		public ImmutableList<OpenMessage> ImportMessages { get; internal set; }

		/// <summary>
		/// A value indicating if the current state has a connection to BIM channel
		/// </summary>		
		public bool IsBimConnected { get; internal set; }

		/// <summary>
		/// This state informs data stores.
		/// </summary>		
		public bool IsBusy { get; internal set; }

		/// <summary>
		/// Is material readonly for edit in user interface
		/// </summary>
		public bool IsReadOnlyMaterial { get; internal set; }

		/// <summary>
		/// What parts have been changed by the last action - plugin -> cbt
		/// </summary>
		public ImmutableList<ChangedItemRecord> ItemsChangeLog { get; internal set; }

		/// <summary>
		/// List of all edited connection
		/// </summary>
		public ImmutableList<NotContaineredItem> LocalConnections { get; internal set; }

		/// <summary>
		/// Entity which contains business model of open project
		/// </summary>
		public IIdeaProject Project { get; internal set; }

		/// <summary>
		/// Values saved into the user settings
		/// </summary>
		public ImmutableDictionary<SelectedItemType, List<int>> SavedPositions { get; internal set; }

		/// <summary>
		/// Selected items from user interface
		/// </summary>
		public ImmutableList<SelectedItem> SelectedItems { get; internal set; }

		/// <summary>
		/// Last selected item for showing material setup
		/// </summary>
		public SelectedItem SelectedMaterialItem { get; internal set; }

		/// <summary>
		/// Represents the state of all the connections/substructures in form of their CheckBot states
		/// </summary>
		public ReducerState Connection { get; internal set; }

        /// <summary>
        /// Represents the state of all the substructures in form of their CheckBot states
        /// </summary>
        public SubStructureStates Substructures { get; internal set; }
		#endregion 

		#region Methods.

		CI.DataModel.IContainerStorage ITalvoRixlicationState.Storage => Storage;

		/// <summary>
		/// Active storage of model
		/// </summary>
		public ContainerStorageImmutable Storage => (ContainerStorageImmutable)StructuralModel?.ContainerStorage;

		/// <summary>
		/// Adapter for model management
		/// </summary>
		public IStructuralModel StructuralModel { get; internal set; }

		#endregion
    }
}
