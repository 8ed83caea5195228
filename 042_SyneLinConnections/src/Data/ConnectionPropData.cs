using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The parameters of a connection's operations, keyed by the operation id.
  /// </summary>
  [DataContract]
  public class ConnectionPropData
  {
    [DataMember]
    public IDictionary<int, ConnectionCmdData> Commands { get; set; } = new Dictionary<int, ConnectionCmdData>();

    // The name under which the connection editor reads the parameters.
    public IDictionary<int, ConnectionCmdData> Items => Commands;
  }
}
