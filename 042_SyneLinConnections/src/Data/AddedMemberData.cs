using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A member added by an operation: a segment of a cross-section placed in the joint.
  /// </summary>
  [DataContract]
  public class AddedMemberData : CreateSegmentCommandData
  {
    /// <summary>The script that a template's settings give the added member (AddedMemberScript).</summary>
    [DataMember]
    public string ActionScript { get; set; }

    public void SetActionScript(string actionScript)
    {
      ActionScript = actionScript;
    }
  }
}
