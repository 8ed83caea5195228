using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The operations of a connection in the order they are carried out.
  /// </summary>
  [DataContract]
  public class ManufacturingSequenceData
  {
    [DataMember]
    public List<ManufacturingOperationData> Operations { get; set; } = new List<ManufacturingOperationData>();
  }
}
