using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A solid block added to the joint, placed as an added member is.
  /// </summary>
  [DataContract]
  public class SolidData : AddedMemberData
  {
  }
}
