using System;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// One step of a connection's manufacturing sequence: the operation id, under which its
  /// parameters stand in ConnectionPropData.Commands, and the command that carries it out.
  /// </summary>
  [DataContract]
  public class ManufacturingOperationData
  {
    [DataMember]
    public int ID { get; set; }

    [DataMember]
    public Guid CommandId { get; set; }

    // The name under which the connection editor reads the operation id.
    public int ParameterId { get => ID; set => ID = value; }
  }
}
