/*
 * Keeps an SMember Redux store in step with a connection module. RunItemFromDir starts the module
 * for the project's default basic library type, records a snapshot of that module's referential
 * time stamp, then hands over to the base run. When the current item changes, ConnChanged takes a
 * fresh snapshot, reloads the library into the store only if it differs from the stored one, and
 * then dispatches the item change. Edited connections are written to temp data through a Unity
 * container created for each call, and incoming connection data is ignored while the store reports
 * unsaved changes.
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
	public class ConnectionAutomationClient : ConnectionModule, IConnControlServiceMember, IConnDataContractUpdate, IDisposable
	{
		/// <summary>
		/// Creates the library repository that ConnChanged loads into the store whenever the
		/// snapshot changes.
		/// </summary>
		private readonly ILibEntityReposFactory libEntityReposFactory;

		/// <summary>
		/// Constructor
		/// </summary>
		public ConnectionAutomationClient(
			ILibEntityReposFactory libEntityReposFactory)
		{
			this.libEntityReposFactory = libEntityReposFactory;
		}

		/// <summary>
		/// SMember Store
		/// </summary>
		public Redux.IStore<SMemberState> Store { get; set; }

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
		/// Assigned in RunItemFromDir and read by GetSnapshotDefault, so it must be set before any
		/// snapshot is taken.
		/// </summary>
		string defaultBasicLibTypeId;
		/// <summary>
		/// Snapshot from the run start or the last library reload; ConnChanged reloads only when a
		/// new snapshot differs from it.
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
			// The module is started before the snapshot is taken because GetSnapshotDefault
			// returns an empty string while the module is not active.
			StartModule(assignedLibTypeCssId, null);
			// defaultBasicLibTypeId identifies the module whose snapshot is taken
			defaultBasicLibTypeId = project.DefaultBasicLibraryType();
			// Baseline for ConnChanged, taken before the base run so later item changes are
			// compared with the state at start.
			lastSnapshot = GetSnapshotDefault();
			return base.RunItemFromDir(project, connectionPoint, useExistingTempData);
		}

		string GetSnapshotDefault()
		{
			// An inactive module yields an empty snapshot, so a switch between inactive and active
			// also counts as a change in ConnChanged.
			if (!IsCurrentModuleActive(defaultBasicLibTypeId))
			{
				return string.Empty;
			}
			// The snapshot is derived only from this time stamp, through a short hash of it.
			DateTime timeStamp = GetConnModule(defaultBasicLibTypeId).GetReferentialTimeStamp();
			return MetaConnection.GetTinyDataHash(ref timeStamp);
		}

		/// <inheritdoc />
		public void UpdateAllEditedConnInSubStructure(SMemberState currentState, ISubStructure substructure)
        {
            ConnControlLogger.WriteLine(Resources.Resource.connControlModuleConInSubStructUpdate + " ID=" + substructure.Id);
            foreach (IConnectionPoint cp in substructure.ConnectionPoints())
            {
                // Only points whose design values are shown in the GUI are considered; a point
                // missing from the map counts as not shown.
                if (currentState.ConnDesignValShowedInGUI.TryGetValue(cp.Id, out bool showedInGUI) && showedInGUI)
                {
                    // A point counts as edited when its member status is Saved; each such point is
                    // written to temp data and refreshed in the connection application.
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

            // Null when the state has no project; the same service is passed both as updater and
            // to the context provider.
            var dataContractUpdater = GetProjectService(currentState);

            // A new container is made for each call and disposed at the end of the method, after
            // the design has been written.
            UnityContainer container = UnityCrossSectionFactory.CreateContainer();
            var libCommandFactory = container.Resolve<ConnectionCommandFactory>();

			var validationMargins = new TempDataValidationMargins();
			
            var editorContextProvider =
				new SelfConnectionEditorContextProvider(dataContractUpdater, validationMargins);

			// Registering the provider lets LibCommandFactory, which is built on this container,
			// share the same editor context and validation margins.
			var container2 = container.RegisterInstance<IConnectionEditorContextProvider>(editorContextProvider);

			var conLibCommandFactory = new LibCommandFactory(container, libCommandFactory);

            SMemberUtils.WriteConnectionDesignIntoTemp(
                currentState,
                dataContractUpdater,
                editorContextProvider,
                conLibCommandFactory,
                cp);

            // The refresh gets the same validation margins that were handed to the context
            // provider.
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

            // While the store holds unsaved changes, the incoming data is dropped and neither
            // written nor shown.
            if (currentState.IsSomethingChanged())
            {
                return;
            }

			ConnectionDataService providerCon = new ConnectionDataService(GetProjectService(currentState));
            providerCon.UpdateConnectionData(connectionWorkingDir, connectionData);
            string path = GetCurrentWorkingDir();
            // The viewer is refreshed only when both paths are non-blank and name the same
            // directory ignoring case, e.g. "C:\Temp\Cp1" matches "c:\temp\cp1".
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
            // Runs ConnChanged synchronously through the dispatcher of the calling thread.
            Dispatcher.CurrentDispatcher.Invoke(() =>
			{
				ConnChanged();
			}
            );
        }


        #endregion

        #region Helpers

        /// <summary>
        /// Returns null when the state has no project.
        /// </summary>
        IConnControlService GetProjectService(SMemberState currentState)
		{
			IIdeaProject project = currentState.Project;

			IConnControlService service = null;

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
			// The flag makes repeated Dispose calls cancel the module only once.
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
			// Reloads the library only when the snapshot changed since the run started or since
			// the last reload.
			if (!string.Equals(snapshot, lastSnapshot))
			{
				lastSnapshot = snapshot;
				IIdeaProject project = currentState.Project;
				// The repository is disposed right after LibraryLoadedAction has been dispatched.
				using (ILibEntityRepository repository = libEntityReposFactory.Create(project.ProjectContext().GetProjectPath(), project.Settings.LibraryFolder))
				{
					Store.Dispatch(new LibraryLoadedAction(repository));
				}

				// Re-read because the dispatch may produce a new state, so the item change below
				// sees the reloaded library.
				currentState = Store.GetState();
			}

			// Dispatched on every item change, whether or not the library was reloaded, with the
			// state's current Data item.
			Store.Dispatch(new CurrentItemChangedAction(CurrentItem, currentState.Data.Current, new ProjectTree()));
		}

		#endregion
	}
}
