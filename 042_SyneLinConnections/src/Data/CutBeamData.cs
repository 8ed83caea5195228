using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A member cut by a plane of another part, welded to it or not.
  /// </summary>
  [DataContract]
  public class CutBeamData : ConnectionPartDataBase
  {
    [DataMember]
    public CutPart CutPartOnMem1 { get; set; }

    [DataMember]
    public CutPart CutPartOnMem2 { get; set; }

    [DataMember]
    public string CuttingObjectPath { get; set; }

    [DataMember]
    public WeldData FlangesWeld { get; set; }

    [DataMember]
    public bool IsWeld { get; set; }

    [DataMember]
    public CutPart KeptPartCode { get; set; }

    [DataMember]
    public CutMethod Method { get; set; }

    [DataMember]
    public string ModifiedObjectPath { get; set; }

    [DataMember]
    public double Offset { get; set; }

    [DataMember]
    public CutOrientation Orientation { get; set; }

    [DataMember]
    public DistanceComparison PlaneOnCuttingObject { get; set; }

    [DataMember]
    public WeldData Weld { get; set; }
  }
}
