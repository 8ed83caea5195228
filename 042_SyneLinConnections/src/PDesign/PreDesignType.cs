using System.Runtime.Serialization;

namespace SyneLin.Connections.PDesign
{
  /// <summary>
  /// Serialised by member name through EnumMember, so renaming a member breaks stored values.
  /// </summary>
  [DataContract]
  public enum PreDesignType
  {
    [EnumMember]
    Initdesign,
    [EnumMember]
    Predesign
  }
}
