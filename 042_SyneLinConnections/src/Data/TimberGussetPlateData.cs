using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// Steel gusset plates between timber members, with the dowels or bolts of each member.
  /// </summary>
  [DataContract]
  public class TimberGussetPlateData : PlateDataBase
  {
    [DataMember]
    public BoltShearType BoltShearType { get; set; }

    [DataMember]
    public int CountOfGussetPlates { get; set; }

    [DataMember]
    public int CountOfMembers { get; set; }

    [DataMember]
    public double GussetPlateSurfaceOffset { get; set; }

    [DataMember]
    public List<TimberGussetMemberData> TimberGussetMembers { get; set; }

    [DataMember]
    public bool ShearPlaneThread { get; set; }

    [DataMember]
    public double SinglePlateExtension { get; set; }

    [DataMember]
    public TimberGussetPlateType TimberGussetPlateType { get; set; }
  }
}
