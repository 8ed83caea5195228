/*
 * Declares the model side of one connection item: its builder, operations, model and script
 * context. It also covers regeneration, a copy that holds only beams, and bolt and weld queries.
 */
using System.Collections.Generic;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using SyneLin.ConnectionService;


namespace ConModeler.ConnectionPlugIn
{
    public interface IConItemModel
    {
        IConnectionBuilder ConnectionBuilder { get; }

        IConnectionOperations ConnectionOperations { get; }

        IConnectionModel ConnectionModel { get; }

        IConnectionModel CreateConModelOnlyBeams();

        void FullRegenerateConnection();

        int MaxNumShearPlanes();
        bool IsBoltShearAvailable();

        int GetNumCleats();
        IScriptExecutionContext ScriptContext { get; }
        IEnumerable<MissingWeldInfo> GetConnectedPlatesWithMissingWelds();
    }
}
