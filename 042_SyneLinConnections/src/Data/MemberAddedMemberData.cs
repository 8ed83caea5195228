using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A member added to a plate of a design member; the member app's operation
  /// (MemberAddedMemberViewModel, which reads it through its holders only).
  /// </summary>
  [DataContract]
  public class MemberAddedMemberData : ConnectionCmdData
  {
  }
}
