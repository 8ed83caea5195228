using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A solid block added to the joint: placed as an added member is, its body either a
  /// cross-section along its length or a custom outline in its coordinate system.
  /// </summary>
  [DataContract]
  public class SolidData : AddedMemberData
  {
    [DataMember]
    public DefineBy DefineBy { get; set; }

    [DataMember]
    public AddedMemberType AddedMemberType { get; set; }

    [DataMember]
    public SyneLin.GeometricItems.Region CustomGeometry { get; set; }

    [DataMember]
    public List<double> CoordSystem { get; set; }
  }
}
