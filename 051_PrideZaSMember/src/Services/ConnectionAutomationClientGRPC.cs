/*
 * Links an SMember Redux store to a gRPC connection module. A run starts the module for the
 * project's default basic library type, stores a snapshot of that module's referential time stamp,
 * and then runs the base item. Each current-item change compares a new snapshot with the stored
 * one, reloads the library into the store when they differ, and dispatches the new item. Saved
 * connections shown in the GUI can be written to temp data, and connection data arriving while the
 * store has unsaved changes is skipped.
 */
using GALVENO.StructModel.Structure;
using ConModeler;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using CrossSectionLib.Controls.Repositories;
using SyneLin;
using SyneLin.ConnectionBuilder;
using SyneLin.WsLibCssService;
using PrideZa.AppAutomation;
using PrideZa.Diagnostics;
using PrideZa.SMember.Helpers;
using PrideZa.SMember.Stores;
using PrideZa.SMemberStore.Services;
using PrideZa.SMemberStore.Store;
using PrideZa.SMemberStore.States;
using PrideZa.Structure.Services;
using PrideZa.WebBrowser.Converters;
using System;
using System.Windows.Threading;
using Unity;
using PrideZa.SMember.Properties;

namespace PrideZa.SMember.Services
{
    /// <summary>
    /// SMember connection module
    /// </summary>
    public class ConnectionAutomationClientGRPC : ConnectionModuleGRPC, IConnControlServiceMember, IConnDataContractUpdate, IDisposable
	{
		/// <summary>
		/// Used by ConnChanged to open the project library when a snapshot change is detected.
		/// </summary>
		private readonly ILibEntityReposFactory libEntityReposFactory;

		/// <summary>
		/// Constructor
		/// </summary>
		public ConnectionAutomationClientGRPC(
			ILibEntityReposFactory libEntityReposFactory)
		{
			this.libEntityReposFactory = libEntityReposFactory;
		}

		/// <summary>
		/// SMember Store
		/// </summary>
		public Redux.IStore <SMemberState> Store { get; set; }

		#region ICheckModule

		/// <inheritdoc />
		protected override uint UserMode => 8519904u;
		#endregion

		#region IConnDataContractUpdate

		/// <inheritdoc />
		public ConDataContract GetConnectionDataContract(string connectionWorkingDir)
		{
			return SMemberUtils.ReadConnectionData(connectionWorkingDir);
		}
		#endregion

		#region IConnControlService

		/// <inheritdoc />
		public void CopyOperations(
			IIdeaProject project,
			IConnectionPoint from,
			IConnectionPoint to)
		{
			ConnectionDataContractUpdater dataContractUpdater = new ConnectionDataContractUpdater(project, this);
			dataContractUpdater.CopyTempData(from, to);
		}

		/// <summary>
		/// Must be set by RunItemFromDir before GetSnapshotDefault reads it.
		/// </summary>
		string defaultBasicLibTypeId;
		/// <summary>
		/// Compared with each new snapshot in ConnChanged to decide whether the library is
		/// reloaded.
		/// </summary>
		string lastSnapshot;
		/// <inheritdoc />
		protected override int RunItemFromDir(
									IIdeaProject project,
									IConnectionPoint connectionPoint,
									bool useExistingTempData)
		{
			ConnControlLogger.WriteLine(Resources.Resource.connControlModuleConInvoked + " CP=" + connectionPoint.Id + " useExistingTempData=" + useExistingTempData);
			string assignedLibTypeCssId = project.DefaultBasicLibraryType();
			// Starting the module first lets the snapshot below see an active module instead of
			// returning an empty string.
			StartModule(assignedLibTypeCssId, null);
			// defaultBasicLibTypeId identifies the module whose snapshot is taken
			defaultBasicLibTypeId = project.DefaultBasicLibraryType();
			lastSnapshot = GetSnapshotDefault();
			return base.RunItemFromDir(project, connectionPoint, useExistingTempData);
		}

		string GetSnapshotDefault()
		{
			// An inactive module gives an empty snapshot, so activating or deactivating it is seen
			// as a change.
			if (!IsCurrentModuleActive(defaultBasicLibTypeId))
			{
				return string.Empty;
			}
			DateTime timeStamp = GetConnModule(defaultBasicLibTypeId).GetReferentialTimeStamp();
			return MetaConnection.GetTinyDataHash(ref timeStamp);
		}

		/// <inheritdoc />
		public void UpdateAllEditedConnInSubStructure(SMemberState currentState, ISubStructure substructure)
		{
			ConnControlLogger.WriteLine(Resources.Resource.connControlModuleConInSubStructUpdate + " ID=" + substructure.Id);
			foreach (IConnectionPoint cp in substructure.ConnectionPoints())
			{
				// A point whose id is absent from the map is skipped, the same as one marked not
				// shown.
				if (currentState.ConnDesignValShowedInGUI.TryGetValue(cp.Id, out bool showedInGUI) && showedInGUI)
				{
					// Only Saved members are written, each with a refresh of the connection
					// application.
					bool edited = currentState.ConnMembers[cp.Id].Status.Status == ConnectionStatus.Saved;
					if (edited)
					{
						WriteEditedConToTemp(currentState, cp, true);
					}
				}
			}
		}

		/// <inheritdoc />
		public void WriteEditedConToTemp(
			SMemberState currentState,
			IConnectionPoint cp,
			bool refreshInConApp)
		{
			ConnControlLogger.WriteLine(Resources.Resource.connControlWriteConToTemp + " CP=" + cp.Id);

			var dataContractUpdater = GetProjectService(currentState);

			// Built fresh for each call; disposed at the end once the design is written and any
			// refresh is done.
			UnityContainer container = UnityCrossSectionFactory.CreateContainer();
			var libCommandFactory = container.Resolve<ConnectionCommandFactory>();

			var validationMargins = new TempDataValidationMargins();

			var editorContextProvider =
				new SelfConnectionEditorContextProvider(dataContractUpdater, validationMargins);

			// Lets the command factory built on this container reach the same editor context
			// provider.
			var container2 = container.RegisterInstance<IConnectionEditorContextProvider>(editorContextProvider);

			var conLibCommandFactory = new LibCommandFactory(container, libCommandFactory);

			SMemberUtils.WriteConnectionDesignIntoTemp(
				currentState,
				dataContractUpdater,
				editorContextProvider,
				conLibCommandFactory,
				cp);

			// When false, the design goes to temp data only and the connection application is not
			// refreshed.
			if (refreshInConApp)
			{
				RefreshDataInConApp(dataContractUpdater, validationMargins);
			}

			container.Dispose();
		}

		/// <inheritdoc />
		public Connection FindUpdatedDesignMember(SMemberState currentState)
		{
			ConnControlLogger.WriteLine(Resources.Resource.connControlFindUpdDesignMembers);
			return currentState.MemberInfo;
		}		
		#endregion

		#region IConnDataContractUpdate
		/// <inheritdoc />
		public void UpdateConnectionData(string connectionWorkingDir, ConDataContract connectionData)
		{
			PrideZa.SMemberStore.States.SMemberState currentState = Store.GetState();

			// Unsaved changes in the store take priority: the incoming data is neither written nor
			// shown.
			if (currentState.IsSomethingChanged())
			{
				return;
			}

			ConnectionDataService providerCon = new ConnectionDataService(GetProjectService(currentState));
			providerCon.UpdateConnectionData(connectionWorkingDir, connectionData);
			string path = GetCurrentWorkingDir();
			// Case-insensitive match: "D:\Work\A" equals "d:\work\a"; a blank path on either side
			// skips the refresh.
			if (!string.IsNullOrWhiteSpace(path) && !string.IsNullOrWhiteSpace(connectionWorkingDir) && connectionWorkingDir.Equals(path, StringComparison.InvariantCultureIgnoreCase))
			{
				UpdateConViewer();
			}
		}
		#endregion

		#region Abstract members

		/// <inheritdoc />
		protected override Guid GetCurrentStateId()
		{
			return Store.GetState().Data.Current.Id;
		}

		/// <inheritdoc />
		protected override string GetCurrentWorkingDir(IIdeaProject project, IConnectionPoint connectionPoint, bool useExistingTempData)
		{
			return SMemberUtils.GetTempDataPath(project, connectionPoint, useExistingTempData);
		}

		/// <inheritdoc />
		protected override void OnCurrentItemChanged()
		{
			ConnControlLogger.WriteLine(Resources.Resource.connControlModuleCurrItemChange);
			// ConnChanged runs synchronously on the dispatcher of the calling thread.
			Dispatcher.CurrentDispatcher.Invoke(() =>
			{
				ConnChanged();
			}
			);
		}


		#endregion

		#region Helpers

		IConnControlService GetProjectService(SMemberState currentState)
		{
			IIdeaProject project = currentState.Project;

			IConnControlService service = null;

			// With no project in the state the method returns null.
			if (null != project)
			{
				service = project.GetService<IConnControlService>();
			}

			return service;
		}

		/// <summary>
		/// Checks if the object is already disposed
		/// </summary>
		private bool disposedValue;

		/// <summary>
		/// Disposing the object
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// All resources are disposed
		/// </summary>
		/// <param name="disposing"> </param>
		protected virtual void Dispose(bool disposing)
		{
			// Guards against cancelling the module again on a second Dispose call.
			if (!disposedValue)
			{
				if (disposing)
				{
					CancelModule();
				}

				disposedValue = true;
			}
		}

		private void ConnChanged()
		{
			UpdateCurrentItem();

			SMemberState currentState = Store.GetState();

			string snapshot = GetSnapshotDefault();
			// Equal snapshots mean the library is not reloaded and the item change is dispatched
			// with the state already read.
			if (!string.Equals(snapshot, lastSnapshot))
			{
				lastSnapshot = snapshot;
				IIdeaProject project = currentState.Project;
				// Opened from the project path and library folder, dispatched to the store, then
				// disposed.
				using (ILibEntityRepository repository = libEntityReposFactory.Create(project.ProjectContext().GetProjectPath(), project.Settings.LibraryFolder))
				{
					Store.Dispatch(new LibraryLoadedAction(repository));
				}

				// Fetched again so the item change below carries the state that includes the
				// loaded library.
				currentState = Store.GetState();
			}

			Store.Dispatch(new CurrentItemChangedAction(CurrentItem, currentState.Data.Current, new ProjectTree()));
		}

		#endregion
	}
}
