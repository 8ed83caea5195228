using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A member added by an operation: a segment of a cross-section placed in the joint.
  /// </summary>
  [DataContract]
  public class AddedMemberData : CreateSegmentCommandData
  {
  }
}
