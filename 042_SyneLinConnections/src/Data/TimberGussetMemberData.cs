using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A timber member joined by steel gusset plates, with its fasteners.
  /// </summary>
  [DataContract]
  public class TimberGussetMemberData : IBoltableData
  {
    [DataMember]
    public string MemberPath { get; set; }

    [DataMember]
    public FasteningData Fastening { get; set; }
  }
}
