using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// One load case of a connection: the forces on its beam segments, given as values or as
  /// percentages of the members' resistance.
  /// </summary>
  [DataContract]
  public class CalcCaseData
  {
    [DataMember]
    public int Id { get; set; }

    [DataMember]
    public string Name { get; set; }

    [DataMember]
    public bool CheckEquilibrium { get; set; }

    [DataMember]
    public bool PercentageLoad { get; set; }

    [DataMember]
    public List<InternalForceOnSegmentData> ForcesOnSegments { get; set; }

    [DataMember]
    public List<InternalForceOnSegmentData> ForcesPercentageOnSegments { get; set; }
  }
}
