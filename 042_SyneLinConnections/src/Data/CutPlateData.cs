using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A plate cut by another plate, welded to it or not.
  /// </summary>
  [DataContract]
  public class CutPlateData : ConnectionPartDataBase
  {
    [DataMember]
    public string CuttingMemberPath { get; set; }

    [DataMember]
    public string CuttingPlatePath { get; set; }

    [DataMember]
    public PlateSideCode CuttingSurface { get; set; }

    [DataMember]
    public bool IsWeld { get; set; }

    [DataMember]
    public CutMethod Method { get; set; }

    [DataMember]
    public string ModifiedMemberPath { get; set; }

    [DataMember]
    public string ModifiedPlatePath { get; set; }

    [DataMember]
    public double Offset { get; set; }

    [DataMember]
    public PlateAdjustmentType PlateAdjustment { get; set; }

    [DataMember]
    public PlateSideCode RemainingPart { get; set; }

    [DataMember]
    public WeldData Weld { get; set; }
  }
}
