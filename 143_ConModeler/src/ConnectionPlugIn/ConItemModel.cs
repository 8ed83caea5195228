using SyneLin.ConnectionService;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.ConnectionBuilder;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Connection data.
    /// </summary>
    public class ConItemModel : IConItemModel
    {
        /// <summary>
        /// ConnectionOperations is created once in the constructor from the builder, so
        /// ConnectionModel always reflects this single operations instance.
        /// </summary>
        private IConnectionOperations connectionOperations;
        private IScriptExecutionContext scriptContext;

        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="connItemPersitence">Connection data.</param>
        /// <param name="connectionBuilder">Builder of connections.</param>
        public ConItemModel(IConnItemPersitence connItemPersitence, IConnectionBuilder connectionBuilder,
            IScriptExecutionContext scriptContext)
        {
            ConnItemPersitence = connItemPersitence;
            this.scriptContext = scriptContext;
            ConnectionBuilder = connectionBuilder;
            connectionOperations = new ConnectionOperations(ConnectionBuilder);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Connection operations.
        /// </summary>
        public IConnectionOperations ConnectionOperations => connectionOperations;

        /// <summary>
        /// Connection model.
        /// </summary>
        public IConnectionModel ConnectionModel => connectionOperations.ConnectionModel;

        /// <summary>
        /// Builder of connections.
        /// </summary>
        public IConnectionBuilder ConnectionBuilder { get; private set; }

        /// <summary>
        /// Create connection model with only beams.
        /// </summary>
        /// <returns>Connection model which has only beams.</returns>
        /// <remarks>
        /// Sometimes user changes solutions, we must revaluate only script variables related to member cross-sections.
        /// Other table data cause script disorder.
        /// </remarks>
        public IConnectionModel CreateConModelOnlyBeams()
        {
            // The context is built over the persistence with a null second argument, so only the
            // data the persistence itself provides is used when rebuilding the beams.
            ConnEditorScriptContext excontext = new ConnEditorScriptContext(this.ConnItemPersitence, null);
            var ret = ConnectionBuilder.BuildConnectionModelBeams(excontext, connectionOperations.ConnectionData, ConnectionModel);
            foreach (var bm in ret.Beams)
            {
                // Beams whose operation id has any of the bits 0x70000000 set are left alone; only
                // beams with none of those bits copy their IsBearingMember flag onto the beam
                // found by operation id.
                if ((bm.Value.OperationId & 0x70000000) <= 0)
                {
                    // The flag is taken from the beam with the same operation id in the current model.
                    ret.BeamByOperationId(bm.Value.OperationId).IsBearingMember = ConnectionModel.BeamByOperationId(bm.Value.OperationId).IsBearingMember;
                }
            }

            return ret;
        }

        /// <summary>
        /// Context of IdeaScript execution.
        /// </summary>
        /// <remarks>
        /// It is necessary for the execution of scripts. 
        /// It is an abstract class that has to be implemented and given as a parameter.
        /// TThe implementation should provide an interface to access command results.
        /// </remarks>
        public IScriptExecutionContext ScriptContext => scriptContext;

        /// <summary>
        /// Connection data.
        /// </summary>
        private IConnItemPersitence ConnItemPersitence { get; set; }

        #endregion


        /// <summary>
        /// Full regenerate of the connection.
        /// </summary>
        /// <remarks>Calculation results will be empty and the script variables will be recalculated.</remarks>
        public void FullRegenerateConnection()
        {
            // The script context is reset before the command runs, so script variables are
            // recalculated from scratch rather than reused from the previous build.
            ScriptContext.Reset();

            ConModeler.ConnectionPlugIn.Service.Tools.CreateConnectionModelCommand cmd = new Service.Tools.CreateConnectionModelCommand(new ScriptEngineFactory());
            ConModeler.ConnectionPlugIn.Service.Tools.CreateConnectionModelCommandArg cmdArg = new Service.Tools.CreateConnectionModelCommandArg()
            {
                ConnectionOperations = ConnectionOperations,
                LibCmdFactory = ConnItemPersitence.Owner.LibCmdFactory,
                OperationCommandsFilter = null,
                WsData = ConnItemPersitence.DataWs
            };

            cmd.Create(ScriptContext, cmdArg);
        }

        /// <summary>
        /// Number of shear planes = len(ConnectedParts) - 1.
        /// </summary>
        /// <returns>Maximum number of shear planes among all fastener grids, 0 if there is none.</returns>
        public int MaxNumShearPlanes()
        {
            int ret = 0;
            foreach (IFastenerGrid connGrid in ConnectionModel.ConnectorGrids.Values)
            {
                // A grid joining N parts has N - 1 shear planes; for example three connected parts
                // give two planes. A grid with no parts gives -1, which never beats the starting
                // 0.
                int numShearPlanes = connGrid.ConnectedParts.Count - 1;
                if (ret < numShearPlanes)
                    ret = numShearPlanes;
            }

            return ret;
        }

        /// <summary>
        /// Check the presence of one of the grid types.
        /// We don't have a check for bolt shear in the API because it was not easy to maintain.
        /// </summary>
        /// <returns>True, if any fastener grid is available.</returns>
        public bool IsBoltShearAvailable()
        {
            // Anchor grids count only when their shear is carried by fasteners; other transfer
            // methods do not make bolt shear available.
            foreach (var grid in ConnectionModel.ConnectorGrids.Values.OfType<IAnchorGrid>())
            {
                if (grid.ShearForceTransfer == ShearForceTransferMethods.Fasteners)
                {
                    return true;
                }
            }

            // Any fastener grid makes bolt shear available regardless of anchors.
            if (ConnectionModel.ConnectorGrids.Values.OfType<IFastenerGrid>().Any())
                return true;

            return false;
        }

        /// <summary>
        /// Number of plate elements (cleats).
        /// </summary>
        public int GetNumCleats()
        {
            int numCleats = 0;
            foreach (var beam in ConnectionModel.Beams)
            {
                // The cast assumes every beam derives from ConnectionPartBase; a beam that does
                // not gives null and throws here. A beam counts as a cleat when any bit of
                // 0x60000000 is set in its sub id.
                if (((beam.Value as ConnectionPartBase).OperationSubId & 0x60000000) > 0)
                    numCleats++;
            }

            return numCleats;
        }

        /// <summary>
        /// Check the connection for connected plates with no welds connected to them and return details.
        /// </summary>
        /// <returns>Collection of connected plates with no connected welds.</returns>
        public IEnumerable<MissingWeldInfo> GetConnectedPlatesWithMissingWelds()
        {
            // An empty list is the fallback when the lookup throws; if ConnectionModel is null,
            // the null-conditional call returns null instead.
            IEnumerable<MissingWeldInfo> ret = new List<MissingWeldInfo>();
            try
            {
                // get the welds that are connected to the connected plates by the specified tolerance.
                ret = ConnectionModel?.GetConnectedPlatesWithMissingWelds(1e-05, 1e-05);
            }
            catch (Exception)
            {
            }

            return ret;
        }
    }
}
