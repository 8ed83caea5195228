using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SyneLin.Connections.Data;

namespace SyneLin.ConnectionBuilder
{
    /// <summary>
    /// The builder's conversions of the stored connection data: the node that a new model stands
    /// at, the largest operation id, and objects read from their JSON text.
    /// </summary>
    public static class ModelConvert
    {
        /// <summary>The id of the node of the connection, which its model is made for.</summary>
        public static int ConvertConnectionData(ConnectionData connectionData)
        {
            return connectionData.NodeId;
        }

        /// <summary>The largest operation id of the sequence, 0 for none.</summary>
        public static int GetMaxOperationId(IEnumerable<ManufacturingOperationData> operations)
        {
            return operations == null || !operations.Any() ? 0 : operations.Max(o => o.ID);
        }

        public static T JsonToObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
