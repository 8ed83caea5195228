using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A work plane of the connection and how it is given.
  /// </summary>
  [DataContract]
  public class WorkPlaneData : ConnectionPartDataBase
  {
    [DataMember]
    public bool IsFatigue { get; set; }

    [DataMember]
    public WorkPlaneInputMethod Method { get; set; }

    [DataMember]
    public double Param1 { get; set; }

    [DataMember]
    public double Param2 { get; set; }

    [DataMember]
    public double Param3 { get; set; }

    [DataMember]
    public CI.Geometry3D.Plane3D Plane { get; set; }
  }
}
