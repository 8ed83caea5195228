using ConModeler.Data;
using GALVENO.StructModel.Structure;
using SyneLin;
using SyneLin.ConnectionService;
using PrideZa.AppAutomation;
using PrideZa.Services;
using System;
using System.Collections.Generic;

namespace PrideZa.Helpers
{
    /// <summary>
    /// Provides update of <see cref="ConDataContract"/> coresponding to a <see cref="IConnectionPoint"/> in project.
    /// </summary>
    public class ConnectionDataContractUpdater
    {
        #region Private Fields

        /// <summary>
        /// Instance of <see cref="IIdeaProject"/> that the connection would be updated in.
        /// </summary>
        private readonly IIdeaProject myProject;

        /// <summary>
        /// Dict of modified connections. Key is connection id, value is the interest data of the connection.
        /// </summary>
        private Dictionary<int, CDCState> myDataContractDict = new Dictionary<int, CDCState>();

        /// <summary>
        /// May be null; every use goes through a null-conditional call.
        /// </summary>
        private readonly ICheckModule<IConnectionPoint> myConClientService;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates instance of <see cref="ConnectionDataContractUpdater"/>, cannot be null
        /// </summary>
        /// <param name="project"></param>
        public ConnectionDataContractUpdater(IIdeaProject project, ICheckModule<IConnectionPoint> conClientService)
        {
            myProject = project;
            myConClientService = conClientService;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns <see cref="ConDataContract"/>, if already opened <see cref="WriteConDataContract(IConnectionPoint, ConDataContract)"/>.
        /// Does not call Open().
        /// </summary>
        /// <param name="cp"></param>
        /// <returns></returns>
        public ConDataContract ReadConDataContract(IConnectionPoint cp)
        {
            // Once a connection is read, the cached contract is returned, including any later
            // written contract, until CommitChanges clears the cache.
            if (myDataContractDict.TryGetValue(cp.Id, out CDCState cDCState))
            {
                return cDCState.ConnectionData;
            }
            string connectionWorkingDir = ConnectionInProjectTools.GetConnectionTempData(myProject, cp, true);
            var data = ConnectionDataService.ReadConnectionDataContract(connectionWorkingDir);

            // The entry starts unmodified, so reading alone never causes a write on commit.
            myDataContractDict.Add(cp.Id,
                                new CDCState()
                                {
                                    IsModified = false,
                                    ConnectionData = data,
                                    ConnectionWorkingDir = connectionWorkingDir
                                });
            return data;
        }

        /// <summary>
        /// Sets <see cref="ConDataContract"/> in the project.
        /// </summary>
        /// <param name="cp"></param>
        /// <exception cref="Exception">The connection data contract has not been opened yet</exception>
        /// <returns></returns>
        public void WriteConDataContract(IConnectionPoint cp, ConDataContract contract)
        {
            // A connection must be read first, so that its working directory is known when
            // committing.
            if (myDataContractDict.TryGetValue(cp.Id, out CDCState cDCState))
            {
                cDCState.ConnectionData = contract;
                cDCState.IsModified = true;
            }
            else throw new Exception("The connection data contract has not been opened yet.");
        }

        /// <summary>
        /// Writes changes to the project's connection.
        /// </summary>
        public void CommitChanges()
        {
            // The current item's string is compared with working directories below to detect that
            // the open connection changed.
            string currentConnStr = myConClientService?.GetCurrentItem();

            foreach (CDCState cDCState in myDataContractDict.Values)
            {
                if (cDCState.IsModified)
                {
                    // Signing happens right before saving, so the token and hash match the data as
                    // written.
                    ISTools.UpdateISInfo(cDCState.ConnectionData);
                    ConnectionDataService.WriteConnectionDataContract(cDCState.ConnectionWorkingDir, cDCState.ConnectionData);

                    // force refresh if current connection's data has changed
                    if (cDCState.ConnectionWorkingDir == currentConnStr)
                    {
                        myConClientService?.RefreshCurrentItem();
                    }
                }
            }

            // Clearing after the loop means every entry is dropped, written or not. The next read
            // loads from disk again.
            myDataContractDict.Clear();
        }
        #endregion

        public class CDCState
        {
            /// <summary>
            /// TRUE IFF data of this connection has been modified by this client
            /// </summary>
            public bool IsModified { get; set; }

            /// <summary>
            /// Directory which stores connection data
            /// </summary>
            public string ConnectionWorkingDir { get; set; }

            /// <summary>
            /// Modified connection data.
            /// </summary>
            public ConDataContract ConnectionData { get; set; }
        }
    }
}
