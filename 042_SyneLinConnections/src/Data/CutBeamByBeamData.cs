using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A member cut by another member, welded to it or not.
  /// </summary>
  [DataContract]
  public class CutBeamByBeamData : ConnectionPartDataBase
  {
    [DataMember]
    public string CuttingObjectPath { get; set; }

    [DataMember]
    public bool ExtendToPlane { get; set; }

    [DataMember]
    public WeldData FlangesWeld { get; set; }

    [DataMember]
    public bool IsWeld { get; set; }

    [DataMember]
    public int KeptPartCode { get; set; }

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
