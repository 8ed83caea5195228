using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A general weld on the plate edges of a design member; the member app's operation
  /// (MemberGeneralWeldViewModel, which reads it through PluginTools only).
  /// </summary>
  [DataContract]
  public class MemberGeneralWeldData : ConnectionCmdData
  {
  }
}
