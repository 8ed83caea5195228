using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A member added by an operation: a segment of a cross-section placed in the joint, with the
  /// lengths it reaches from its insert point to either side and the insert point itself.
  /// </summary>
  [DataContract]
  public class AddedMemberData : CreateSegmentCommandData
  {
    [DataMember]
    public double AddedMemberLen1 { get; set; }

    [DataMember]
    public double AddedMemberLen2 { get; set; }

    [DataMember]
    public double InsertPtX { get; set; }

    [DataMember]
    public double InsertPtY { get; set; }

    [DataMember]
    public double InsertPtZ { get; set; }
  }
}
