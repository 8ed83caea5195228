using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A weld laid by the user along an edge of a plate or member.
  /// </summary>
  [DataContract]
  public class GeneralWeldData : ConnectionPartDataBase
  {
    [DataMember]
    public int SurfaceEdgeInx { get; set; }

    [DataMember]
    public WeldData Weld { get; set; }

    [DataMember]
    public GeneralWeldPlacement WeldPlacement { get; set; }

    [DataMember]
    public CI.Common.Integers WeldedEdgeIndexes { get; set; }

    [DataMember]
    public int WeldedEdgeInx { get; set; }

    [DataMember]
    public string WeldedMemberEdgePath { get; set; }

    [DataMember]
    public string WeldedMemberSurfacePath { get; set; }

    [DataMember]
    public string WeldedPlateEdgePath { get; set; }

    [DataMember]
    public string WeldedPlateSurfacePath { get; set; }
  }
}
