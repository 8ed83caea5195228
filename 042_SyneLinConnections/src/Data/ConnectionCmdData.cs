using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// Parameters of one operation (command) of a connection; Id keys it among the connection's
  /// operations.
  /// </summary>
  [DataContract]
  public class ConnectionCmdData : IConnectionCmdData
  {
    [DataMember]
    public int Id { get; set; }

    [DataMember]
    public string Name { get; set; }

    [DataMember]
    public int OperationId { get; set; }
  }
}
