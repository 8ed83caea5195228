using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO;
using GALVENO.StructModel.Structure;
using ConModeler.Data;
using SyneLin;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.LibraryEntities;
using PrideZa.AppAutomation;

namespace PrideZa.SMember.Helpers
{
    /// <summary>
    /// Enables synchronization of connections in SMember and IdeaConnection.
    /// </summary>
    public class ConnectionDataContractUpdater
    {
        private readonly IIdeaProject project;
        private readonly ICheckModule<IConnectionPoint> clientService;

        private Dictionary<int, CDCState> connectionStates = new Dictionary<int, CDCState>();

        /// <summary>
        /// Caches connection data per connection point Id, so edits made between reads and a commit
        /// stay in memory until CommitChanges.
        /// </summary>
        public ConnectionDataContractUpdater(IIdeaProject project, ICheckModule<IConnectionPoint> conClientService)
        {
            this.project = project;
            this.clientService = conClientService;
        }

        public ConDataContract ReadConDataContract(IConnectionPoint cp)
        {
            // Is there already a connection modified by user
            CDCState conState;
            // A cached entry is returned as it is, including unsaved edits; the connection is not
            // extracted again until CommitChanges clears the cache.
            if (connectionStates.TryGetValue(cp.Id, out conState))
            {
                return conState.ConnectionData;
            }

            // Load connection from PrideZa Project service
            // The method marshall this.project to Prideza.Connection service

            string rootFolder = ConnectionProjectService.ExtractConnection(project, cp, true);
            var design = ConDataContractSerializer.Load(rootFolder);

            // For a library-backed repository, the materials, cross sections and bolt assemblies
            // from the project replace those loaded from the extracted folder.
            var wsRepo = (project.EntityRepository as WsLibEntityRepository);
            if (wsRepo != null)
            {
                // Load MPRL from wslib project
                design.Materials = wsRepo.Materials;
                design.CrossSections = wsRepo.CrossSections;
                design.BoltAssemblies = wsRepo.BoltAssemblies;
            }

            var state = new CDCState();

            // connection from storage is imported correctly, no modification needed
            state.IsModified = false;
            state.ConnectionData = design;
            state.ConnectionWorkingDir = rootFolder;

            // Add to collection of modified connections
            connectionStates.Add(cp.Id, state);
            return design;
        }

        public void WriteConDataContract(IConnectionPoint cp, ConDataContract contract)
        {
            CDCState modifiedConDataContract;
            // Writing requires an earlier ReadConDataContract for the same connection point;
            // otherwise there is no working directory to save to, so this throws.
            if (connectionStates.TryGetValue(cp.Id, out modifiedConDataContract))
            {
                modifiedConDataContract.ConnectionData = contract;
                modifiedConDataContract.IsModified = true;
            }
            else
            {
                throw new InvalidOperationException(Page.UpdateDirectory(53192));
            }
        }

        /// <summary>
        /// Updates connection in the project store and refreshes connecion in Connection application.
        /// </summary>
        /// <param name="refreshInConApp"></param>
        public void CommitChanges(bool refreshInConApp)
        {
            // The connection app is refreshed only when its working directory is the one that was
            // saved; with no client service nothing is refreshed.
            string workingDir = clientService?.WorkingDirectory;
            foreach (CDCState state in connectionStates.Values)
            {
                if (state.IsModified)
                {
                    // The change count is reset before saving, so the stored data starts with no
                    // pending changes.
                    state.ConnectionData.ChangeCount = 0;
                    ConDataContractSerializer.Save(state.ConnectionWorkingDir, state.ConnectionData);
                    if (refreshInConApp)
                    {
                        if (string.Equals(state.ConnectionWorkingDir, workingDir))
                        {
                            clientService?.Refresh();
                        }
                    }
                }
            }

            // The cache is cleared even for unmodified entries, so the next read extracts the
            // connection from the project again.
            connectionStates.Clear();
        }

        public class CDCState
        {
            #region Constructors and Destructors

            public CDCState()
            {
                // Nothing
            }

            #endregion

            #region Public Properties

            /// <summary>
            ///     Gets or sets if ConnectionData is modified and must be saved to IdeaConnService
            /// </summary>
            public bool IsModified { get; set; }

            /// <summary>
            ///     Gets or sets locally stored IdeaConnection WorkingDir
            /// </summary>
            public string ConnectionWorkingDir { get; set; }

            /// <summary>
            ///     Gets or sets ConnectionData
            /// </summary>
            public ConDataContract ConnectionData { get; set; }

            #endregion
        }
    }
}
